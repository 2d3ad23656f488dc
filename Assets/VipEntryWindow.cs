/*
 * Drives the VIP window. It shows the player's own VIP level and recharge progress, the daily
 * prize button, and a coloured list of privileges for whichever level button is selected. OnEnable
 * binds each entry in m_ButtonList to a VipEntry_Element with index i and level i+1, and each
 * element's click comes back through ClickOneButton. Both paths, and a successful prize claim, end
 * in RefreshUI, which rebuilds every label from PlayerHelper and VipInfoHelper. The selected index
 * and level live in static fields, so they outlive the window object, and the static m_nSrc
 * decides where ToCharge sends the player.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class VipEntryWindow : MonoBehaviour
{
    /// <summary>
    /// Public and static, so it can be set without an instance. 0 makes ToCharge switch to the
    /// mall, 1 only closes the window, and any other value makes ToCharge do nothing.
    /// </summary>
    public static int   m_nSrc = 0;

    public GameObject   m_CurVipLv;
    public GameObject   m_Progress_FG;
    public GameObject   m_Label_Progress;
    public GameObject   m_Label_Info;

    /// <summary>
    /// Level buttons in order. Position i becomes index i and VIP level i+1 in OnEnable, so the
    /// list order fixes which level each button stands for.
    /// </summary>
    public List<GameObject> m_ButtonList = new List<GameObject>();

    public UILabel      m_Label_Title;
    public UILabel      m_Label_Content;

    /// <summary>
    /// Static, so the selection survives the window being deleted and recreated. RefreshUI uses the
    /// index for the selection marks and the level for the privilege text. The defaults select the
    /// first button, VIP 1.
    /// </summary>
    static private int m_nButtonIndex = 0;
    static private int m_nVipLv = 1;

    public UILabel      m_Label_ToCharge;

    public UILabel      m_Label_GetPrize;
    public UILabel      m_Label_Gold;
    public UILabel      m_Label_Gem;
    public GameObject   m_Button_GetPrize;

    // Use this for initialization
    void Start () {
        m_Label_Title.text   = "特权详情";
        m_Label_ToCharge.text   = "充值";
    }

    void Update () {
    }

    void OnEnable()
    {
        for (int i = 0; i < m_ButtonList.Count; ++i)
        {
            // Rebinds every time the window is enabled. Each button GameObject must carry a
            // VipEntry_Element, or GetComponent returns null and this line throws.
            m_ButtonList[i].GetComponent<VipEntry_Element>().SetData(i, i+1);
        }

        RefreshUI();
    }

    void OnDisable()
    {

    }

    void Close ()
    {
        Base.GetInit().DeleteWindow("Panel-VipEntryWindow");
    }

    void ToCharge()
    {
        // With source 0 it deletes the VIP window, hides the world map, and sends DeleteLevel to
        // the Base object. It then shows the mall on its commend view and sends it PayEvent.
        if (m_nSrc == 0)
        {
            Base.GetInit().DeleteWindow("Panel-VipEntryWindow");

            Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(false);
            // DontRequireReceiver means no error is raised if nothing handles DeleteLevel.
            Base.GetInit().SendMessage("DeleteLevel", SendMessageOptions.DontRequireReceiver);

            Base.GetInit().GetWindow("Panel-MallWindow").SetActive(true);
            // Reset with Mall_Commend is sent before PayEvent, so the mall has already switched to
            // that view when the pay event arrives.
            Base.GetInit().GetWindow("Panel-MallWindow").SendMessage("Reset", EUI_Type.Mall_Commend, SendMessageOptions.DontRequireReceiver);
            Base.GetInit().GetWindow("Panel-MallWindow").SendMessage("PayEvent", SendMessageOptions.DontRequireReceiver);
        }
        else if (m_nSrc == 1)
        {
            Base.GetInit().DeleteWindow("Panel-VipEntryWindow");
        }
    }

    void GetPrize()
    {
        // Asks VipInfoHelper for the daily prize and handles the reply in the callback. On
        // E_EACT_SUCCEED it shows gold and gem as two item-get popups and redraws. Any other
        // result code goes to ShowNotice unchanged.
        Singleton<VipInfoHelper>.InStance().OnAskDialyPrize(delegate(JObject resp)
        {
            int result = (int)resp["result"];
            if (result == (int)E_EACT.E_EACT_SUCCEED)
            {
                // 领取成功
                int gold = int.Parse(resp["gold"].ToString());
                // Both amounts are parsed before either popup is shown. A missing gold or gem
                // field (null token) or a non-integer value throws here, and no popup appears.
                int gem  = int.Parse(resp["gem"].ToString());

                ItemDesc goldItem = new ItemDesc();
                goldItem.type = (int)EGameItemType.EITEM_TYPE_MONEY;
                goldItem.FillParam(gold, 0);
                GameData.ShowItemGet(goldItem);

                ItemDesc gemItem = new ItemDesc();
                gemItem.type = (int)EGameItemType.EITEM_TYPE_GEM;
                gemItem.FillParam(gem, 0);
                GameData.ShowItemGet(gemItem);

                // Redraws the whole window, including the prize button state read from
                // mVipPrizeFlag.
                RefreshUI();
            }
            else
            {
                GameData.ShowNotice(result);
            }
        });
    }

    /// <summary>
    /// Called by VipEntry_Element.OnClick with the clicked button's index and level. It stores both
    /// in the static selection and redraws.
    /// </summary>
    public void ClickOneButton(int nIndex, int nVipLv)
    {
        m_nButtonIndex = nIndex;
        m_nVipLv = nVipLv;

        RefreshUI();
    }

    /// <summary>
    /// Rebuilds the window in three parts: the player's own level and progress bar, then the prize
    /// button, then the privilege text for the selected level m_nVipLv. Everything is read fresh
    /// each call.
    /// </summary>
    void RefreshUI()
    {
        string strTemp = string.Empty;

        // The sprite name is the player's VIP level as text, so the atlas needs a sprite named
        // after each level number.
        m_CurVipLv.GetComponent<UISprite>().spriteName = string.Format("{0}", Singleton<PlayerHelper>.InStance().mVipLev);
        int nCurRmb = Singleton<PlayerHelper>.InStance().mPayRmb;
        // Integer division by 100 truncates, so a mPayRmb of 1299 shows as 12. The requirement
        // below is divided the same way, so both sides of the bar use one scale.
        nCurRmb = nCurRmb/100;
        int nMaxExp =  Singleton<VipInfoHelper>.InStance().GetVipLevExp(Singleton<PlayerHelper>.InStance().mVipLev);
        // A non-positive requirement for the current level is treated as the top level. The bar is
        // drawn at the full 250 width and the label reads paid/0.
        if (nMaxExp <= 0)
        {
            // 当前等级已满
            m_Label_Info.GetComponent<UILabel>().text = "已满级";
            float fPro = 1;
            m_Progress_FG.SetActive(true);
            m_Progress_FG.GetComponent<UISprite>().width = (int)(fPro * 250);
            m_Label_Progress.GetComponent<UILabel>().text  = string.Format("{0}/{1}", nCurRmb, 0);
        }
        else
        {
            nMaxExp = nMaxExp/100;
            strTemp = string.Empty;
            strTemp += "再充值";
            // The remaining amount is the scaled requirement minus the scaled total paid. For
            // example, a requirement of 10000 and 3050 paid give 100 - 30 = 70.
            strTemp += string.Format("{0}", nMaxExp - nCurRmb);
            strTemp += "元，您即可升级为";
            strTemp += string.Format("VIP{0}", Singleton<PlayerHelper>.InStance().mVipLev+1);
            m_Label_Info.GetComponent<UILabel>().text = strTemp;

            // Fraction of the way to the next level, clamped to 0..1. With 30 of 100 it is 0.3,
            // and the foreground width becomes 75 of 250.
            float fPro = (float)nCurRmb / (float)nMaxExp;
            fPro = Mathf.Clamp(fPro, (float)0.0, (float)1.0);
            // Below 0.001 the foreground is hidden instead of being drawn with a near-zero width.
            if (fPro < 0.001f)
            {
                m_Progress_FG.SetActive(false);
            }
            else
            {
                m_Progress_FG.SetActive(true);
                m_Progress_FG.GetComponent<UISprite>().width = (int)(fPro * 250);
            }
            m_Label_Progress.GetComponent<UILabel>().text  = string.Format("{0}/{1}", nCurRmb, nMaxExp);
        }

        for (int i = 0; i < m_ButtonList.Count; ++i)
        {
            // Only the element whose index equals m_nButtonIndex shows its mark. An index outside
            // the list marks none.
            m_ButtonList[i].GetComponent<VipEntry_Element>().ClickOne(m_nButtonIndex);
        }

        // 领取特权奖励按钮
        VipInfoHelper.VipPrivilege theInfo = Singleton<VipInfoHelper>.InStance().mVipPrivilegeInfo[Singleton<PlayerHelper>.InStance().mVipLev];
        // The prize amounts come from the player's own level row of mVipPrivilegeInfo, not the
        // selected level, so index mVipLev must exist in that table.
        m_Label_Gold.text = theInfo.mDailyGold.ToString();
        m_Label_Gem.text  = theInfo.mMonthlyAttendPrizeGem.ToString();
        // The button is clickable only when mVipPrizeFlag is 1 and the current level grants some
        // gold or gem. The label text is the same in both branches; only the collider changes.
        if (Singleton<VipInfoHelper>.InStance().mVipPrizeFlag == 1)
        {
            m_Label_GetPrize.text = "领取今日奖励";
            m_Button_GetPrize.GetComponent<BoxCollider>().enabled = true;
            if (theInfo.mDailyGold == 0 && theInfo.mMonthlyAttendPrizeGem == 0)
            {
                m_Button_GetPrize.GetComponent<BoxCollider>().enabled = false;
            }
        }
        else
        {
            m_Label_GetPrize.text = "领取今日奖励";
            m_Button_GetPrize.GetComponent<BoxCollider>().enabled = false;
        }

        // Turning the object off and on makes its components run their disable and enable handlers
        // again after the collider change.
        m_Button_GetPrize.SetActive(false);
        m_Button_GetPrize.SetActive(true);

        // NGUI colour tags: text between a hex tag and [-] takes that colour. Highlight marks what
        // is new or changed, and light marks what is unchanged.
        string hightlightColor = "[FB5B1D]";
        string lightColor      = "[60321E]";
        string endColor        = "[-]";
        strTemp = string.Empty;

        VipInfoHelper.VipPrivilege theDiffInfo = new VipInfoHelper.VipPrivilege();
        // The comparison baseline is the previous level. For VIP 1 it is VIP 1 itself, so every
        // non-zero privilege there matches and is drawn in the light colour.
        if (m_nVipLv == 1)
        {
            // 与上一等级的差别
            theDiffInfo = Singleton<VipInfoHelper>.InStance().mVipPrivilegeInfo[m_nVipLv];
        }
        else
        {
            theDiffInfo = Singleton<VipInfoHelper>.InStance().mVipPrivilegeInfo[m_nVipLv-1];
        }
        VipInfoHelper.VipPrivilege theInfo2 = Singleton<VipInfoHelper>.InStance().mVipPrivilegeInfo[m_nVipLv];
        // The header amount is the previous level's requirement, scaled by 100 like the progress
        // bar: the total needed to reach m_nVipLv. For VIP 1 this reads level 0's requirement.
        int nNeedRmb = Singleton<VipInfoHelper>.InStance().GetVipLevExp(m_nVipLv-1);
        nNeedRmb = nNeedRmb/100;

        strTemp += lightColor;
        // The header is three language entries around the level and the amount, all wrapped in the
        // light colour.
        strTemp += Singleton<LanguageHelper>.InStance().FindLanguage(50132);
        strTemp += string.Format("{0}", m_nVipLv);
        strTemp += Singleton<LanguageHelper>.InStance().FindLanguage(50133);
        strTemp += string.Format("{0}", nNeedRmb);
        strTemp += Singleton<LanguageHelper>.InStance().FindLanguage(50134);
        strTemp += endColor;
        strTemp += "\n";
        // Each privilege follows the same four cases against the baseline. If both are zero, the
        // line is omitted. If the baseline is zero and the selected value non-zero, the whole line
        // is highlighted. Equal values are drawn all light. Otherwise only the number is
        // highlighted between light text; for example, baseline 2 and selected 3 highlights just
        // the 3.
        if (theDiffInfo.mMiRoomFreeTime == 0)
        {
            if (theInfo2.mMiRoomFreeTime == 0){

            }
            else
            {
                strTemp += hightlightColor;
                strTemp += Singleton<LanguageHelper>.InStance().FindLanguage(50137);
                strTemp += string.Format("{0}", theInfo2.mMiRoomFreeTime);
                strTemp += Singleton<LanguageHelper>.InStance().FindLanguage(50141);
                strTemp += endColor;
                strTemp += "\n";
            }
        }
        else if (theDiffInfo.mMiRoomFreeTime == theInfo2.mMiRoomFreeTime)
        {
            strTemp += lightColor;
            strTemp += Singleton<LanguageHelper>.InStance().FindLanguage(50137);
            strTemp += string.Format("{0}",theInfo2.mMiRoomFreeTime);
            strTemp += Singleton<LanguageHelper>.InStance().FindLanguage(50141);
            strTemp += endColor;
            strTemp += "\n";
        }
        else
        {
            strTemp += lightColor;
            strTemp += Singleton<LanguageHelper>.InStance().FindLanguage(50137);
            strTemp += endColor;
            strTemp += hightlightColor;
            strTemp += string.Format("{0}",theInfo2.mMiRoomFreeTime);
            strTemp += endColor;
            strTemp += lightColor;
            strTemp += Singleton<LanguageHelper>.InStance().FindLanguage(50141);
            strTemp += endColor;
            strTemp += "\n";
        }

        if (theDiffInfo.mHuanRoomFreeTime == 0)
        {
            if (theInfo2.mHuanRoomFreeTime == 0){

            }
            else
            {
                strTemp += hightlightColor;
                strTemp += Singleton<LanguageHelper>.InStance().FindLanguage(50138);
                strTemp += string.Format("{0}", theInfo2.mHuanRoomFreeTime);
                strTemp += Singleton<LanguageHelper>.InStance().FindLanguage(50141);
                strTemp += endColor;
                strTemp += "\n";
            }
        }
        else if (theDiffInfo.mHuanRoomFreeTime == theInfo2.mHuanRoomFreeTime)
        {
            strTemp += lightColor;
            strTemp += Singleton<LanguageHelper>.InStance().FindLanguage(50138);
            strTemp += string.Format("{0}",theInfo2.mHuanRoomFreeTime);
            strTemp += Singleton<LanguageHelper>.InStance().FindLanguage(50141);
            strTemp += endColor;
            strTemp += "\n";
        }
        else
        {
            strTemp += lightColor;
            strTemp += Singleton<LanguageHelper>.InStance().FindLanguage(50138);
            strTemp += endColor;
            strTemp += hightlightColor;
            strTemp += string.Format("{0}",theInfo2.mHuanRoomFreeTime);
            strTemp += endColor;
            strTemp += lightColor;
            strTemp += Singleton<LanguageHelper>.InStance().FindLanguage(50141);
            strTemp += endColor;
            strTemp += "\n";
        }

        // The power-buy, 1v1, discount, gold and gem lines use literal text instead of language
        // entries, but keep the same four cases.
        if (theDiffInfo.mPowerBuy == 0)
        {
            if (theInfo2.mPowerBuy == 0){

            }
            else
            {
                strTemp += hightlightColor;
                strTemp += "每日购买体力次数+";
                strTemp += string.Format("{0}",theInfo2.mPowerBuy);
                strTemp += "";
                strTemp += endColor;
                strTemp += "\n";
            }
        }
        else if (theDiffInfo.mPowerBuy == theInfo2.mPowerBuy)
        {
            strTemp += lightColor;
            strTemp += "每日购买体力次数+";
            strTemp += string.Format("{0}",theInfo2.mPowerBuy);
            strTemp += "";
            strTemp += endColor;
            strTemp += "\n";
        }
        else
        {
            strTemp += lightColor;
            strTemp += "每日购买体力次数+";
            strTemp += endColor;
            strTemp += hightlightColor;
            strTemp += string.Format("{0}",theInfo2.mPowerBuy);
            strTemp += endColor;
            strTemp += lightColor;
            strTemp += "";
            strTemp += endColor;
            strTemp += "\n";
        }

        if (theDiffInfo.mOneVsOne == 0)
        {
            if (theInfo2.mOneVsOne == 0){

            }
            else
            {
                strTemp += hightlightColor;
                strTemp += "每日1v1免费次数+";
                strTemp += string.Format("{0}",theInfo2.mOneVsOne);
                strTemp += "";
                strTemp += endColor;
                strTemp += "\n";
            }
        }
        else if (theDiffInfo.mOneVsOne == theInfo2.mOneVsOne)
        {
            strTemp += lightColor;
            strTemp += "每日1v1免费次数+";
            strTemp += string.Format("{0}",theInfo2.mOneVsOne);
            strTemp += "";
            strTemp += endColor;
            strTemp += "\n";
        }
        else
        {
            strTemp += lightColor;
            strTemp += "每日1v1免费次数+";
            strTemp += endColor;
            strTemp += hightlightColor;
            strTemp += string.Format("{0}",theInfo2.mOneVsOne);
            strTemp += endColor;
            strTemp += lightColor;
            strTemp += "";
            strTemp += endColor;
            strTemp += "\n";
        }

        // The discount value is printed exactly as stored, followed by the 折 suffix.
        if (theDiffInfo.mClothSale == 0)
        {
            if (theInfo2.mClothSale == 0){

            }
            else
            {
                strTemp += hightlightColor;
                strTemp += "商品折扣：";
                strTemp += string.Format("{0}",theInfo2.mClothSale);
                strTemp += "折";
                strTemp += endColor;
                strTemp += "\n";
            }
        }
        else if (theDiffInfo.mClothSale == theInfo2.mClothSale)
        {
            strTemp += lightColor;
            strTemp += "商品折扣：";
            strTemp += string.Format("{0}",theInfo2.mClothSale);
            strTemp += "折";
            strTemp += endColor;
            strTemp += "\n";
        }
        else
        {
            strTemp += lightColor;
            strTemp += "商品折扣：";
            strTemp += endColor;
            strTemp += hightlightColor;
            strTemp += string.Format("{0}",theInfo2.mClothSale);
            strTemp += endColor;
            strTemp += lightColor;
            strTemp += "折";
            strTemp += endColor;
            strTemp += "\n";
        }

        // The gold and gem lines compare the same mDailyGold and mMonthlyAttendPrizeGem fields
        // that decide whether the prize button is clickable.
        if (theDiffInfo.mDailyGold == 0)
        {
            if (theInfo2.mDailyGold == 0){

            }
            else
            {
                strTemp += hightlightColor;
                strTemp += "每日登录奖励";
                strTemp += string.Format("{0}",theInfo2.mDailyGold);
                strTemp += "金币";
                strTemp += endColor;
                strTemp += "\n";
            }
        }
        else if (theDiffInfo.mDailyGold == theInfo2.mDailyGold)
        {
            strTemp += lightColor;
            strTemp += "每日登录奖励";
            strTemp += string.Format("{0}",theInfo2.mDailyGold);
            strTemp += "金币";
            strTemp += endColor;
            strTemp += "\n";
        }
        else
        {
            strTemp += lightColor;
            strTemp += "每日登录奖励";
            strTemp += endColor;
            strTemp += hightlightColor;
            strTemp += string.Format("{0}",theInfo2.mDailyGold);
            strTemp += endColor;
            strTemp += lightColor;
            strTemp += "金币";
            strTemp += endColor;
            strTemp += "\n";
        }

        if (theDiffInfo.mMonthlyAttendPrizeGem == 0)
        {
            if (theInfo2.mMonthlyAttendPrizeGem == 0){

            }
            else
            {
                strTemp += hightlightColor;
                strTemp += "每日登录奖励";
                strTemp += string.Format("{0}",theInfo2.mMonthlyAttendPrizeGem);
                strTemp += "宝石";
                strTemp += endColor;
                strTemp += "\n";
            }
        }
        else if (theDiffInfo.mMonthlyAttendPrizeGem == theInfo2.mMonthlyAttendPrizeGem)
        {
            strTemp += lightColor;
            strTemp += "每日登录奖励";
            strTemp += string.Format("{0}",theInfo2.mMonthlyAttendPrizeGem);
            strTemp += "宝石";
            strTemp += endColor;
            strTemp += "\n";
        }
        else
        {
            strTemp += lightColor;
            strTemp += "每日登录奖励";
            strTemp += endColor;
            strTemp += hightlightColor;
            strTemp += string.Format("{0}",theInfo2.mMonthlyAttendPrizeGem);
            strTemp += endColor;
            strTemp += lightColor;
            strTemp += "宝石";
            strTemp += endColor;
            strTemp += "\n";
        }

        // Replaces the whole content, so nothing from a previously selected level remains.
        m_Label_Content.GetComponent<UILabel>().text = strTemp;
    }
}
