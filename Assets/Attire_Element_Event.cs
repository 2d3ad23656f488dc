/*
 * An empty component; attaching it adds no behaviour.
 */
using UnityEngine;

public class Attire_Element_Event : MonoBehaviour {

}
