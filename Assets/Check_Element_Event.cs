/*
 * Declares an empty component with no fields or methods.
 */
using UnityEngine;

public class Check_Element_Event : MonoBehaviour {

}
