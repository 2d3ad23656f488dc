// Stand-in for NGUI's UIButton, with the project's SetClickEvent extension: a click calls the
// handler with the parameter given.
using UnityEngine;

public class UIButton : UIButtonColor
{
    private ClickEvent mClickEvent;
    private object mClickParam;

    public bool isEnabled
    {
        get { return enabled; }
        set { enabled = value; }
    }

    public void SetClickEvent(ClickEvent handler)
    {
        SetClickEvent(handler, null);
    }

    public void SetClickEvent(ClickEvent handler, object param)
    {
        mClickEvent = handler;
        mClickParam = param;
    }

    void OnClick()
    {
        if (enabled && mClickEvent != null) mClickEvent(mClickParam);
    }
}
