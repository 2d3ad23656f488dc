// Stand-in for NGUI's UITable: Reposition stacks the active children.
using UnityEngine;

public class UITable : MonoBehaviour
{
    public void Reposition()
    {
        int i = 0;
        foreach (Transform child in transform)
            if (child.gameObject.activeSelf) child.localPosition = new Vector3(0, -100f * i++, 0);
    }
}
