using System;
using UnityEngine;

/// <summary>
/// The cue window: a message with no, one or two buttons. A cue with no button closes itself after two
/// seconds and then calls the OK event. When a failed request's packet is given, OK sends it again.
/// </summary>
public class CueWindow : MonoBehaviour
{
    public UILabel m_Label_Text;
    public GameObject m_Button_OK;
    public UILabel m_Label_OK;
    public GameObject m_Button_Cancel;
    public UILabel m_Label_Cancel;
    private Action m_OKEvent;
    private Action m_CancelEvent;
    private NetPacket m_Packet;

    public static CueWindow GetInit()
    {
        return Base.GetInit().GetWindow("Panel-CueWindow").GetComponent<CueWindow>();
    }

    void Awake()
    {
        UIEventListener.Get(m_Button_OK).onClick = OnOK;
        UIEventListener.Get(m_Button_Cancel).onClick = OnCancel;
    }

    public void Open(string text, E_CueType type, Action okEvent)
    {
        Open(text, type, okEvent, null, "确定", "取消", null);
    }

    public void Open(string text, E_CueType type, Action okEvent, Action cancelEvent, string okText, string cancelText, NetPacket packet = null)
    {
        gameObject.SetActive(true);
        CancelInvoke();
        m_Label_Text.text = text;
        m_Label_OK.text = okText;
        m_Label_Cancel.text = cancelText;
        m_OKEvent = okEvent;
        m_CancelEvent = cancelEvent;
        m_Packet = packet;
        m_Button_OK.SetActive(type != E_CueType.NoneButton);
        m_Button_Cancel.SetActive(type == E_CueType.TwoButton);
        if (type == E_CueType.NoneButton)
            Invoke("AutoClose", 2f);
    }

    void AutoClose()
    {
        OnOK(null);
    }

    void OnOK(GameObject go)
    {
        NetPacket packet = m_Packet;
        Action okEvent = m_OKEvent;
        Close();
        if (okEvent != null)
            okEvent();
        //网络异常时重试
        if (packet != null)
            UnityHttpHelper.InStance().Send(packet);
    }

    void OnCancel(GameObject go)
    {
        Action cancelEvent = m_CancelEvent;
        Close();
        if (cancelEvent != null)
            cancelEvent();
    }

    void Close()
    {
        CancelInvoke();
        m_Packet = null;
        gameObject.SetActive(false);
    }
}
