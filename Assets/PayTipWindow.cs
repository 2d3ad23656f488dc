using UnityEngine;

/// <summary>
/// The "not enough gold / gems / power" tip: Reset(EUI_Type.PayTip_*) says what is short, OK goes to
/// the mall, Cancel closes it.
/// </summary>
public class PayTipWindow : MonoBehaviour
{
    public UILabel m_Label_Text;
    public GameObject m_Button_OK;
    public GameObject m_Button_Cancel;

    void Awake()
    {
        UIEventListener.Get(m_Button_OK).onClick = ToMall;
        UIEventListener.Get(m_Button_Cancel).onClick = Close;
    }

    void Reset(EUI_Type type)
    {
        if (type == EUI_Type.PayTip_Gold)
        {
            m_Label_Text.text = "金币不足，是否前往商城？";
        }
        else if (type == EUI_Type.PayTip_Gem)
        {
            m_Label_Text.text = "钻石不足，是否前往充值？";
        }
        else
        {
            m_Label_Text.text = "体力不足，是否前往商城？";
        }
    }

    void ToMall(GameObject go)
    {
        gameObject.SetActive(false);
        Base.GetInit().GetWindow("Panel-MallWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-MallWindow").SendMessage("Reset", EUI_Type.Mall_Commend, SendMessageOptions.DontRequireReceiver);
    }

    void Close(GameObject go)
    {
        gameObject.SetActive(false);
    }
}
