// Stand-in for NGUI's UIScrollView: its scroll bar's value and ResetPosition.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public UIScrollBar verticalScrollBar;

    public void ResetPosition()
    {
        if (verticalScrollBar != null) verticalScrollBar.value = 0;
    }
}
