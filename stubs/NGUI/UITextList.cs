// Stand-in for NGUI's UITextList: the lines added, shown on its label.
using System.Collections.Generic;
using UnityEngine;

public class UITextList : MonoBehaviour
{
    public UILabel textLabel;
    private readonly List<string> mLines = new List<string>();

    public void Add(string text)
    {
        mLines.Add(text);
        if (textLabel != null) textLabel.text = string.Join("\n", mLines);
    }

    public void Clear()
    {
        mLines.Clear();
        if (textLabel != null) textLabel.text = "";
    }
}
