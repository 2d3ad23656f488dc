// Stand-in for NGUI's UIInput: the typed text, shown on its label, and whether it has the focus.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public UILabel label;
    private string mValue = "";

    public string value
    {
        get { return mValue; }
        set { mValue = value; if (label != null) label.text = value; }
    }

    public string text { get { return value; } set { this.value = value; } }
    public bool isSelected { get; set; }
}
