// Stand-in for NGUI's UILabel: keeps its text and color.
using UnityEngine;

public class UILabel : UIWidget
{
    public string text = "";
}
