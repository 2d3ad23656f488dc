/*
 * One tip option in the fail-tip list, of the kind set in m_eType: free, gold or gem. Reset stores
 * the number it receives as the mission id; FailTipWindow passes the player's point value. It then
 * looks up the mission and its advice and decides whether the tip is unlocked: free tips by a
 * PlayerPrefs flag, gold and gem tips by the player's mission tip status. Unlocked tips show the
 * advice text and locked ones a prompt; a click on a locked tip sets the free flag locally or
 * opens the cost window.
 */
using UnityEngine;

public class FailTip_Element : MonoBehaviour
{
    public GameObject m_Label_Text;

    // 当前的关卡ID
    private int m_nMissionID = 0;

    // 付费之后 不会再变态
    private bool m_bHasBuy = false;

    // 对应不同的消耗
    public EUI_Type m_eType = EUI_Type.FailTip_Free;

    // Use this for initialization
    void Start ()
    {
    
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    private void Reset(int nID)
    {
        m_nMissionID = nID;
        // The label is cleared first, so an unknown mission leaves it blank and keeps m_bHasBuy
        // from the previous call.
        m_Label_Text.GetComponent<UILabel>().text = string.Empty;

        MissionHelper.MissionTle missonTle = Singleton<MissionHelper>.InStance().FindMissionTle(m_nMissionID);
        if (missonTle == null)
        {
            return;
        }

        // 根据Element_Type的不同 生成描述文本
        // 先生成 原始文本

        bool bHasFree = true;
        string originDesc = string.Empty;
        string finalDesc = string.Empty;
        switch(m_eType)
        {
            case EUI_Type.FailTip_Free:
                // Text in [RRGGBB]...[-] is NGUI color markup; the first piece is highlighted and
                // the rest uses the body color.
                originDesc = "[FF6D3B]" + Singleton<LanguageHelper>.InStance().FindLanguage(50083) + "[-]" + "[3D2839]" + Singleton<LanguageHelper>.InStance().FindLanguage(50084) + "[-]";

                // 备用文本
                AdviseHelper.AdviseCtx adviseCtx = Singleton<AdviseHelper>.InStance().FindAdvise(m_nMissionID);
                if (adviseCtx != null)
                {
                    // finalDesc stays empty when the mission has no advice entry, so an unlocked
                    // tip then shows a blank label.
                    finalDesc = string.Format("{0}{1}{2}", "[3D2839]", adviseCtx.adFree, "[-]");
                }

                // The key is the mission id followed by free, e.g. mission 12 gives 12free; GetInt
                // returns 0 for a missing key, so a never-clicked free tip counts as locked.
                string key_Free = string.Format("{0}free", m_nMissionID);
                if (PlayerPrefs.GetInt(key_Free) == 0)
                {
                    bHasFree = false;
                }
                else
                {
                    bHasFree = true;
                }
                break;
            case EUI_Type.FailTip_Gold:
                originDesc = "[FF7F34]" + Singleton<LanguageHelper>.InStance().FindLanguage(50085) + "[-]" + "[3D2839]" + Singleton<LanguageHelper>.InStance().FindLanguage(50086) + "\n" + Singleton<LanguageHelper>.InStance().FindLanguage(50087) + "[-]";
                AdviseHelper.AdviseCtx adviseCtx_Gold = Singleton<AdviseHelper>.InStance().FindAdvise(m_nMissionID);
                if (adviseCtx_Gold != null)
                {
                    finalDesc = string.Format("{0}{1}{2}", "[3D2839]", adviseCtx_Gold.adGold, "[-]");
                }

                // The gold tip counts as unlocked only when a status exists and its goldAd is
                // nonzero; the gem case below checks gemAd the same way.
                MissionTipStatus missionTipGold = Singleton<PlayerMissionHelper>.InStance().FindMapMissionTipStatus(m_nMissionID);
                if (missionTipGold == null)
                {
                    // 理论上不可能 因为攻略按钮会有一个拿去提示组装 最不济 也会组建一个新的
                    bHasFree = false;
                }
                else if (missionTipGold.goldAd == 0)
                {
                    bHasFree = false;
                }
                else
                {
                    bHasFree = true;
                }
                break;
            case EUI_Type.FailTip_Gem:
                originDesc = "[48B4D7]" + Singleton<LanguageHelper>.InStance().FindLanguage(50088) + "[-]" + "[3D2839]" + Singleton<LanguageHelper>.InStance().FindLanguage(50089) + "\n" + Singleton<LanguageHelper>.InStance().FindLanguage(50090) + "[-]";
                AdviseHelper.AdviseCtx adviseCtx_Gem = Singleton<AdviseHelper>.InStance().FindAdvise(m_nMissionID);
                if (adviseCtx_Gem != null)
                {
                    finalDesc = string.Format("{0}{1}{2}", "[3D2839]", adviseCtx_Gem.adGem, "[-]");
                }

                MissionTipStatus missionTipGem = Singleton<PlayerMissionHelper>.InStance().FindMapMissionTipStatus(m_nMissionID);
                if (missionTipGem == null)
                {
                    bHasFree = false;
                }
                else if (missionTipGem.gemAd == 0)
                {
                    bHasFree = false;
                }
                else
                {
                    bHasFree = true;
                }
                break;
            default:
                // Any other type returns without setting text or m_bHasBuy.
                return;
        }

        if (bHasFree)
        {
            m_Label_Text.GetComponent<UILabel>().text = finalDesc;
            // m_bHasBuy makes OnClick ignore clicks once the tip is unlocked.
            m_bHasBuy = true;
        }
        else
        {
            m_Label_Text.GetComponent<UILabel>().text = originDesc;
            m_bHasBuy = false;
        }
    }

    /// <summary>
    /// NGUI sends OnClick to the clicked object; an unlocked tip or unknown mission does nothing.
    /// </summary>
    private void OnClick()
    {
        if (m_bHasBuy)
        {
            return;
        }
        MissionHelper.MissionTle missonTle = Singleton<MissionHelper>.InStance().FindMissionTle(m_nMissionID);
        if (missonTle == null)
        {
            return;
        }

        switch(m_eType)
        {
            case EUI_Type.FailTip_Free:
                // 不需要请求服务器 直接设置
                string key = string.Format("{0}free", m_nMissionID);
                // Setting the flag to 1 and saving makes Reset treat this free tip as unlocked on
                // this device; the window then re-sends Reset to all elements.
                PlayerPrefs.SetInt(key, 1);
                PlayerPrefs.Save();

                // 直接刷新
                Base.GetInit().GetWindow("Panel-FailTipWindow").SendMessage("Reset");
                break;
            case EUI_Type.FailTip_Gold:
            case EUI_Type.FailTip_Gem:
                // Gold and gem tips go through the cost window, which receives this tip's type so
                // it shows the matching price.
                Base.GetInit().GetWindow("Panel-FailTipCost").SetActive(true);
                Base.GetInit().GetWindow("Panel-FailTipCost").SendMessage("Reset", m_eType, SendMessageOptions.RequireReceiver);
                break;
            default:
                break;
        }
    }
}
