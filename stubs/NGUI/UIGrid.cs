// Stand-in for NGUI's UIGrid: Reposition lays the children out in rows of the cell size.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    public void Reposition()
    {
        int i = 0;
        foreach (Transform child in transform)
            if (child.gameObject.activeSelf) child.localPosition = new Vector3(0, -cellHeight * i++, 0);
    }
}
