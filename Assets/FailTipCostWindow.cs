/*
 * Confirmation panel for buying a mission hint with gold or gems. A tip element sends Reset with
 * the tip type, which stores it and writes the price text. Confirm opens the pay-tip window when
 * the player can't afford the fixed cost, and otherwise asks the mission helper to buy the hint
 * for the current point value. A successful reply refreshes the fail-tip window; Confirm then also
 * refreshes it directly and sends ScaleEnd to this object.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

public class FailTipCostWindow : MonoBehaviour
{
    public GameObject m_Label_Info;

    // FailTip_1级别购买免费指导 并不花钱
    // collect剩余次数少的情况下 不能免费 要花钱
    private EUI_Type m_eType = EUI_Type.FailTip_Free;

    // 购买提示消耗
    private int m_nCost_Gold = 500;
    /// <summary>
    /// Costs are fixed in the client, 500 gold or 8 gems, and are checked against the player's
    /// balance before any request is sent.
    /// </summary>
    private int m_nCost_Gem = 8;


    // Use this for initialization
    private void Reset(EUI_Type eType)
    {
        // Reached by message, hence private; a type other than Gold or Gem leaves the label empty.
        m_eType = eType;
        m_Label_Info.GetComponent<UILabel>().text = string.Empty;

        switch (m_eType)
        { 
            case EUI_Type.FailTip_Gold:
                string desc_Gold = string.Empty;
                // The cost sits between two language entries, followed by a line break and a third
                // entry; the gem case below has the same shape.
                desc_Gold += Singleton<LanguageHelper>.InStance().FindLanguage(50091) + string.Format("{0}", m_nCost_Gold) + Singleton<LanguageHelper>.InStance().FindLanguage(50092) + "\n";
                desc_Gold += Singleton<LanguageHelper>.InStance().FindLanguage(50093);
                m_Label_Info.GetComponent<UILabel>().text = desc_Gold;

                break;
            case EUI_Type.FailTip_Gem:
                string desc_Gem = string.Empty;
                desc_Gem += Singleton<LanguageHelper>.InStance().FindLanguage(50094) + string.Format("{0}", m_nCost_Gem) + Singleton<LanguageHelper>.InStance().FindLanguage(50095) + "\n";
                desc_Gem += Singleton<LanguageHelper>.InStance().FindLanguage(50096);
                m_Label_Info.GetComponent<UILabel>().text = desc_Gem;
                break;
            default:
                break;
        }

    }

    private void Confirm()
    {
        // The current point value is read once and sent with either buy request.
        int nCurPoint = Singleton<PlayerHelper>.InStance().mPoint;
        switch (m_eType)
        {
            case EUI_Type.FailTip_Gold:
                // Too little gold opens the pay-tip window in its gold mode and sends no buy
                // request.
                if (Singleton<PlayerHelper>.InStance().GetMoney() < m_nCost_Gold)
                {
                    // 跳出买金币的提示
                    Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
                    Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset", EUI_Type.PayTip_Gold, SendMessageOptions.RequireReceiver);
                }
                else
                {
                    // On success the fail-tip window's Reset re-sends the point value to every
                    // element, so the bought tip shows its advice text.
                    Singleton<PlayerMissionHelper>.InStance().OnAskBuyMissionTip(nCurPoint, (int)EMissionTipCost.Gold, (resp) => {
                        int nRet = (int)resp["result"];
                        if (nRet == (int)NoticeType.Notice_Success)
                        {
                            // 直接刷新
                            Base.GetInit().GetWindow("Panel-FailTipWindow").SendMessage("Reset");
                        }
                        else
                        {
                            GameData.ShowNotice(nRet);
                        }
                    });
                }
                break;
            case EUI_Type.FailTip_Gem:
                // Too few gems opens the pay-tip window in its gem mode instead.
                if (Singleton<PlayerHelper>.InStance().GetGem() < m_nCost_Gem)
                {
                    // 跳出买钻石的提示
                    Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
                    Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset", EUI_Type.PayTip_Gem, SendMessageOptions.RequireReceiver);
                }
                else
                {
                    Singleton<PlayerMissionHelper>.InStance().OnAskBuyMissionTip(nCurPoint, (int)EMissionTipCost.Gem, (resp) =>
                    {
                        int nRet = (int)resp["result"];
                        if (nRet == (int)NoticeType.Notice_Success)
                        {
                            // 直接刷新
                            Base.GetInit().GetWindow("Panel-FailTipWindow").SendMessage("Reset");
                        }
                        else
                        {
                            GameData.ShowNotice(nRet);
                        }
                    });
                }
                break;
            default:
                break;
        }

        // Runs after the switch for every type, including the pay-tip and default branches.
        Base.GetInit().GetWindow("Panel-FailTipWindow").SendMessage("Reset");
        // ScaleEnd goes to components on this panel's own GameObject.
        SendMessage("ScaleEnd", SendMessageOptions.RequireReceiver);
    }
}
