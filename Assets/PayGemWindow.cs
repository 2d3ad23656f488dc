/*
 * Drives a VIP and top-up store window: it shows the player's VIP tier, progress toward the next
 * tier, the first VIP gift pack the player has not bought, and the top-up offers. RefreshUI and
 * RefreshElement read shared singleton state: the player's VIP level, paid total and purchase
 * record, and the store item and pay lists. If the store list is still empty, OnEnable requests it
 * and repeats both refreshes in the reply callback. BuyVipPresent acts on m_CurVipPresent, which
 * RefreshUI chooses; on success it records the pack id and calls RefreshUI, so the next unbought
 * pack appears.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;


public class PayGemWindow : MonoBehaviour {
   

    public GameObject m_CurVipLv;

    public GameObject m_Progress_FG;

    public GameObject m_Label_Progress;

    public GameObject m_Label_Info_0;

    public GameObject m_Label_Info_1;

    public GameObject m_VipPresent;

    public GameObject m_PresentLv;

    public GameObject m_Label_LvOverFlow;

    public GameObject m_Label_PresentPrice;

    public GameObject m_Icon_Gold;

    public GameObject m_Icon_Gem;

    public List<GameObject> m_PrizeElementList = new List<GameObject>();

    public List<GameObject> m_ElementList = new List<GameObject>();    

    //月卡
    public GameObject m_MonthCard_25;    

    public GameObject m_MonthCard_50;    

    public GameObject m_VipBG_0;

    public GameObject m_VipBG_1;

    public GameObject m_VipBG_2;

    public GameObject m_VipBG_3;

    public GameObject m_Button_Buy;
    public UILabel m_Label_Buy;
    /// <summary>
    /// Pack chosen by RefreshUI, or null when no pack qualifies; BuyVipPresent reads its vip, id,
    /// agio, price and currency, so RefreshUI must have run first.
    /// </summary>
    LadiesStoreGoods m_CurVipPresent = null;

    float ftUIScale = 0.0015625f;
    void Start()
    {
        m_Label_Buy.text = "购买";
        // Each value is multiplied by ftUIScale before sending, e.g. -190 becomes -0.296875.
        // DontRequireReceiver means no error is raised when no component on this object handles
        // the message.
        SendMessage("SetMinTop", -190f * ftUIScale, SendMessageOptions.DontRequireReceiver);
        SendMessage("SetMaxTop", 600f * ftUIScale, SendMessageOptions.DontRequireReceiver);
        SendMessage("SetDest_Y", -190f * ftUIScale, SendMessageOptions.DontRequireReceiver);
    }

    void OnEnable()
    {
        // 商城内容还没有时先向服务器请求,回复后再刷新
        if (Singleton<StoreHelper>.InStance().mStoreItems.Count == 0)
        {
            // The callback redraws once the reply is handled; the two calls below still run right
            // away with whatever data exists now.
            Singleton<StoreHelper>.InStance().OnAskStoreContent(delegate(JObject resp)
            {
                RefreshUI();
                RefreshElement();
            });
        }

        RefreshUI();

        RefreshElement();
    }

    void RefreshUI()
    {
		// NGUI label color tags; "[-]" ends the most recent color, so each colored piece below is
		// wrapped in a start tag and strColorEnd.
		string strColorRed = "[4D2121]";
		string strColorWhite = "[F80F0F]";
		string strColorGreen = "[F422D9]";
		string strColorEnd = "[-]";

        // Set every time but made visible only at the end, when no unbought pack remains.
        m_Label_LvOverFlow.GetComponent<UILabel>().text = "暂未开放";

        // All four backgrounds are hidden first so that at most one shows; a level outside 0 to 9
        // leaves none visible.
        m_VipBG_0.SetActive(false);
        m_VipBG_1.SetActive(false);
        m_VipBG_2.SetActive(false);
        m_VipBG_3.SetActive(false);
        switch (Singleton<PlayerHelper>.InStance().mVipLev)
        {
            case 0:
                m_VipBG_0.SetActive(true);
                break;
            case 1:
            case 2:
            case 3:
            case 4:
                m_VipBG_1.SetActive(true);
                break;
            case 5:
            case 6:
            case 7:
            case 8:
                m_VipBG_2.SetActive(true);
                break;
            case 9:
                m_VipBG_3.SetActive(true);
                break;
        }
        // The level number is the sprite name, e.g. level 3 uses sprite "3".
        m_CurVipLv.GetComponent<UISprite>().spriteName = string.Format(("{0}"), Singleton<PlayerHelper>.InStance().mVipLev);
        // Integer division truncates, e.g. a stored 12345 becomes 123.
        int nTotalPayRMB = Singleton<PlayerHelper>.InStance().mPayRmb / 100;
        int nTotalExp = Singleton<VipInfoHelper>.InStance().GetVipLevExp(Singleton<PlayerHelper>.InStance().mVipLev);       
        // A threshold of zero or less draws the bar at its full 250 width, clears both notices and
        // shows the label as "paid/0".
        if (nTotalExp <= 0)
        {

            m_Label_Info_0.GetComponent<UILabel>().text = string.Empty;
            m_Label_Info_1.GetComponent<UILabel>().text = string.Empty;

            float fRate = 1.0f;            
            m_Progress_FG.SetActive(true);
            m_Progress_FG.GetComponent<UISprite>().width = (int)(fRate * 250);            
            m_Label_Progress.GetComponent<UILabel>().text = string.Format("{0}/{1}", nTotalPayRMB, 0);
        }
        else
        {
            // Scaled the same way as the paid total, e.g. threshold 50000 and paid 30000 give 500
            // and 300, so the first notice asks for 200 more and names VIP level + 1.
            nTotalExp = nTotalExp / 100;
            string noticeText = string.Empty;

            noticeText = string.Empty;
            noticeText += strColorRed;            
            noticeText += "再充值";
            noticeText += strColorEnd;
            noticeText += strColorWhite;
            noticeText += string.Format(("{0}"), (nTotalExp - nTotalPayRMB));
            noticeText += strColorEnd;
            noticeText += strColorRed;
            noticeText += "元，您即可升级为";
            noticeText += strColorEnd;
            noticeText += strColorGreen;
            noticeText += string.Format(("VIP{0}"), (Singleton<PlayerHelper>.InStance().mVipLev + 1));
            noticeText += strColorEnd;
            m_Label_Info_0.GetComponent<UILabel>().text = noticeText;
            noticeText = string.Empty;
            noticeText += strColorGreen;
            noticeText += string.Format(("VIP{0}"), (Singleton<PlayerHelper>.InStance().mVipLev + 1));
            noticeText += strColorEnd;
            noticeText += strColorRed;
            noticeText += "可购买相应的会员礼包";
            noticeText += strColorEnd;
            m_Label_Info_1.GetComponent<UILabel>().text = noticeText;

            // With 300 of 500 the ratio is 0.6, clamped to the range 0 to 1, so the bar is 150 of
            // 250 wide.
            float fRate = (float)nTotalPayRMB / (float)nTotalExp;
            fRate = Mathf.Clamp(fRate, 0.0f, 1.0f);                     
            // Very small ratios hide the foreground sprite instead of giving it a near-zero width.
            if (fRate < 0.001f)
            {
                m_Progress_FG.SetActive(false);
            }
            else
            {
                m_Progress_FG.SetActive(true);
                m_Progress_FG.GetComponent<UISprite>().width = (int)(fRate * 250);
            }
            m_Label_Progress.GetComponent<UILabel>().text = string.Format("{0}/{1}", nTotalPayRMB, nTotalExp);
        }
        

        // Pack state and icons are reset first, so a selection from an earlier refresh does not
        // linger when nothing qualifies now.
        m_CurVipPresent = null;
        m_VipPresent.SetActive(false);
        m_Label_LvOverFlow.SetActive(false);
        m_Label_PresentPrice.SetActive(false);
        m_Icon_Gold.SetActive(false);
        m_Icon_Gem.SetActive(false);

        //显示单节Vip礼包
        for( int i = 0; i < Singleton<StoreHelper>.InStance().mStoreItems.Count; ++i )
        {
            // Picks the first item in store order with vip of at least 1 whose id is not in the
            // purchase record. Items with vip 0 are skipped here.
            LadiesStoreGoods tempGoods = Singleton<StoreHelper>.InStance().mStoreItems[i];            
            if ((tempGoods.vip >= 1) && (!Singleton<PlayerHelper>.InStance().mVipBuyRecord.Contains(tempGoods.id)))
            {
                m_CurVipPresent = tempGoods;                
                break;
            }
        }
        if (m_CurVipPresent != null)
        {
            m_VipPresent.SetActive(true);
            m_PresentLv.GetComponent<UISprite>().spriteName = string.Format(("{0}"), m_CurVipPresent.vip);

            // Currency 1 shows the gold icon and 2 the gem icon; any other value shows neither.
            if (m_CurVipPresent.currency == 1)
            {
                m_Icon_Gold.SetActive(true);
            }
            else if (m_CurVipPresent.currency == 2)
            {
                m_Icon_Gem.SetActive(true);
            }

            m_Label_PresentPrice.SetActive(true);
            // agio is the price unless it is 0, in which case price is used; BuyVipPresent applies
            // the same rule, so the shown price matches the checked price.
            int nVipPrice = m_CurVipPresent.agio;
            if (nVipPrice == 0)
            {
                nVipPrice = m_CurVipPresent.price;
            }
            m_Label_PresentPrice.GetComponent<UILabel>().text = nVipPrice.ToString();
        }
        else
        {
            m_Label_LvOverFlow.SetActive(true);
        }

        // Vip礼包奖励
        List<ItemDesc> listVipItem = new List<ItemDesc>();
        if (m_CurVipPresent != null)
        {
            listVipItem.AddRange(m_CurVipPresent.items);
        }
        // Four blank ItemDesc entries follow the pack's items, so slots past the pack's item count
        // get empty data, e.g. a 2-item pack over 4 slots gives item, item, blank, blank.
        for (int i = 0; i < 4; ++i)
        {
            ItemDesc desc = new ItemDesc();                      
            listVipItem.Add(desc);
        }
        
        for (int i = 0; i < m_PrizeElementList.Count; ++i)
        {
            m_PrizeElementList[i].SendMessage("SetData", listVipItem[i], SendMessageOptions.DontRequireReceiver);            
        }
    }

    /// <summary>
    /// Copies pay entries with label 2, in list order, into the slots and hides any slot without an
    /// entry, e.g. 3 entries and 6 slots leave slots 3 to 5 hidden; entries beyond the slot count
    /// are not shown.
    /// </summary>
    void RefreshElement()
    {
        //只读取钻石界面数据
        List<RMBGoodsCtx> listElement = new List<RMBGoodsCtx>();
        for( int i = 0; i < Singleton<StoreHelper>.InStance().mStorePay.Count; ++i )
        {
            if( Singleton<StoreHelper>.InStance().mStorePay[i].label == 2 )
            {
              listElement.Add( Singleton<StoreHelper>.InStance().mStorePay[i] );
            }
        }

        for (int i = 0; i < m_ElementList.Count; ++i)
        {
            if (i >= listElement.Count)
            {
                m_ElementList[i].SetActive(false);
                continue;
            }
            m_ElementList[i].SetActive(true);
            m_ElementList[i].SendMessage("SetData", listElement[i], SendMessageOptions.DontRequireReceiver);
        }


        RMBGoodsCtx payInfo = null;

        // Looks up pay ids 88 and 89 through QuickBuyWindow.GetPayInfo; a null result sends
        // nothing, so that card keeps whatever data it had.
        payInfo = QuickBuyWindow.GetPayInfo(88);
        if (payInfo != null)
        {
            m_MonthCard_25.SendMessage("SetData", payInfo, SendMessageOptions.DontRequireReceiver);
        }


        payInfo = QuickBuyWindow.GetPayInfo(89);
        if (payInfo != null)
        {
            m_MonthCard_50.SendMessage("SetData", payInfo, SendMessageOptions.DontRequireReceiver);
        }


    }
    void Open_VipDetailWindow()
    {
        Base.GetInit().GetWindow("Panel-VipEntryWindow").SetActive(true);
        // Set after the panel is activated.
        VipEntryWindow.m_nSrc = 1;
    }

    /// <summary>
    /// Checks run in order: VIP level below the pack's vip, pack already bought, then balance below
    /// the price in the pack's currency. Each failure opens a notice panel and stops; a currency
    /// other than 1 or 2 returns without any message.
    /// </summary>
    void BuyVipPresent()
    {
        if (Singleton<PlayerHelper>.InStance().mVipLev < m_CurVipPresent.vip)
        {
            Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", "VIP级别不够，不能购买", SendMessageOptions.DontRequireReceiver);        
            return;
        }
        if (Singleton<PlayerHelper>.InStance().mVipBuyRecord.Contains(m_CurVipPresent.id))
        {
            Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", "VIP礼包不能重复购买", SendMessageOptions.DontRequireReceiver);
            return;
        }
        
        int nVipPrice = m_CurVipPresent.agio;
        if (nVipPrice == 0)
        {
            nVipPrice = m_CurVipPresent.price;
        }
        if (m_CurVipPresent.currency == 1)
        {
            if (Singleton<PlayerHelper>.InStance().GetMoney() < nVipPrice)
            {
                Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
                Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset", EUI_Type.PayTip_Gold, SendMessageOptions.DontRequireReceiver);
                return;
            }
        }
        else if (m_CurVipPresent.currency == 2)
        {
            if (Singleton<PlayerHelper>.InStance().GetGem() < nVipPrice)
            {
                Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
                Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset", EUI_Type.PayTip_Gem, SendMessageOptions.DontRequireReceiver);
                return;
            }
        }
        else
        {
            return;
        }

        // On success each returned item is shown through ShowItemGet with its parsed type and
        // param, and the pack id is added to the local purchase record. RefreshUI then moves to
        // the next unbought pack without waiting for new player data; any other result code goes
        // to ShowNotice.
        Singleton<StoreHelper>.InStance().OnAskBuyStoreGoods(m_CurVipPresent.id, delegate(JObject resp)
        {
            int result = (int)resp["result"];

            if (result == (int)E_EACT.E_EACT_SUCCEED)
            {
                JArray JItems = JArray.Parse(resp["item"].ToString());
                for (int i = 0; i < JItems.Count; ++i)
                {
                    GameData.ShowItemGet(new ItemDesc
                                              {
                                              type = int.Parse(JItems[i]["type"].ToString()),
                                              param = int.Parse(JItems[i]["param"].ToString())
                                              });
                }
                //不能重复购买
                if (m_CurVipPresent.vip >= 1)
                {
                    Singleton<PlayerHelper>.InStance().mVipBuyRecord.Add(m_CurVipPresent.id);
                }

                RefreshUI();
            }
            else
            {
                GameData.ShowNotice(result);
            }
        }
        );
               

    }

}
