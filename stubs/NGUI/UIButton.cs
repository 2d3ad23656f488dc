// Stand-in for NGUI's UIButton, with the project's SetClickEvent extension: a click calls the
// handler with the parameter given. A disabled button takes no clicks: its collider is switched off.
using UnityEngine;

public class UIButton : UIButtonColor
{
    private ClickEvent mClickEvent;
    private object mClickParam;

    public bool isEnabled
    {
        get { Collider c = GetComponent<Collider>(); return enabled && (c == null || c.enabled); }
        set
        {
            Collider c = GetComponent<Collider>();
            if (c != null) c.enabled = value;
            else enabled = value;
            SetState(value ? State.Normal : State.Disabled, false);
        }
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
