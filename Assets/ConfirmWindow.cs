using UnityEngine;

/// <summary>
/// The confirm window: a message with an OK button. Opened by the "Reset" message with the text, or by
/// Open with a ConfirmInfo whose function is sent to its object on OK.
/// </summary>
public class ConfirmWindow : MonoBehaviour
{
    public UILabel m_Label_Text;
    public GameObject m_Button_OK;
    private ConfirmInfo m_Info;

    void Awake()
    {
        UIEventListener.Get(m_Button_OK).onClick = OnOK;
    }

    void Reset(string text)
    {
        m_Info = null;
        m_Label_Text.text = text;
    }

    public void Open(ConfirmInfo info)
    {
        m_Info = info;
        m_Label_Text.text = info.strText;
    }

    void OnOK(GameObject go)
    {
        ConfirmInfo info = m_Info;
        m_Info = null;
        gameObject.SetActive(false);
        if (info != null && info.srcObj != null)
            info.srcObj.SendMessage(info.strFunction, SendMessageOptions.DontRequireReceiver);
    }
}
