// Stand-in for NGUI's UIGrid: Reposition puts the active children one below the other, cellHeight apart.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellHeight = 200f;

    public void Reposition()
    {
        int i = 0;
        foreach (Transform child in transform)
            if (child.gameObject.activeSelf) child.localPosition = new Vector3(0, -cellHeight * i++, 0);
    }
}
