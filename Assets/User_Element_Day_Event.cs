/*
 * Empty component with no fields or behavior of its own.
 */
using UnityEngine;

public class User_Element_Day_Event : MonoBehaviour 
{
	
}
