// Stand-in for NGUI's UIScrollBar: keeps its value.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
    public float value;
}
