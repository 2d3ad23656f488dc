// Stand-in for NGUI's UIToggle: a click turns it on, and on in a group turns the others off.
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    public int group;
    public bool value;

    public void Set(bool state)
    {
        value = state;
        if (state && group != 0 && transform.parent != null)
            foreach (UIToggle other in transform.parent.GetComponentsInChildren<UIToggle>(true))
                if (other != this && other.group == group) other.value = false;
    }

    void OnClick()
    {
        if (enabled) Set(group != 0 || !value);
    }
}
