/*
 * Holds one TextAsset reference with no logic of its own.
 */
using UnityEngine;

public class OffsetFile : MonoBehaviour {
	public TextAsset m_Offset_File;
}
