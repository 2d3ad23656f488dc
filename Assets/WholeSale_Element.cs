/*
 * Renders one group-buy offer and handles its purchase. SetData, sent by the window for each
 * filled slot, first clears every icon, label, level marker and badge. It then fills them from the
 * GroupGoods: the item by type, the refer badge, the currency icon, the prices and the buy button
 * state. Buy checks the cost against the player's money or gems and either opens the pay-tip
 * window or calls SendBuyMsgToServer. That reply shows the item or a notice, then makes the window
 * rebuild every slot.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class WholeSale_Element:MonoBehaviour
{
    public GameObject m_Icon_Attire;
    public GameObject m_Icon_Material;
    public GameObject m_Icon_Power;
    public GameObject m_Button_Buy;
    public GameObject m_Label_Buy;
    public GameObject m_Label_Price_Now;
    public GameObject m_Label_Price_Old;
    public GameObject m_Label_HasBuy;
    public GameObject m_New_Obj;
    public GameObject m_Commend_Obj;
    public GameObject m_BigCommend_Obj;
    public GameObject m_Label_Name;
    public GameObject m_Money_Obj;
    public GameObject m_Gem_Obj;
    public List<GameObject>  m_Lv_List     = new List<GameObject>();

    /// <summary>
    /// Holds the goods last passed to SetData; Buy and the texture callbacks read it, so SetData
    /// must run before a purchase.
    /// </summary>
    private GroupGoods m_Data = new GroupGoods();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void SetData(GroupGoods data)
    {
        m_Data = data;
        
        // Everything is reset first because slots are reused for other goods; without this, icons
        // and badges from the previous offer would stay.
        for(int i=0;i<m_Lv_List.Count;i++)
        {
            m_Lv_List[i].SetActive(false);
        }
        
        m_Icon_Attire.GetComponent<UITexture>().mainTexture = null;
        
        m_Icon_Attire.SetActive(false);
        m_Icon_Material.GetComponent<UITexture>().mainTexture = null;
        m_Icon_Material.SetActive(false);
        m_Icon_Power.SetActive(false);
        
        m_Label_Name.GetComponent<UILabel>().text = string.Empty;
        m_Label_HasBuy.GetComponent<UILabel>().text = string.Empty;
        m_Label_Price_Now.GetComponent<UILabel>().text = string.Empty;
        m_Label_Price_Old.GetComponent<UILabel>().text = string.Empty;
        
        m_New_Obj.SetActive(false);
        m_Commend_Obj.SetActive(false);
        m_BigCommend_Obj.SetActive(false);
        
        // type decides how the item is shown, and an unlisted type leaves the name and icons
        // blank.
        switch((EGameItemType)m_Data.type)
        {
            case EGameItemType.EITEM_TYPE_MATERIAL:
            MaterialTle t_MaterialTle = Singleton<MaterialTleHelper>.InStance().FindMaterialTle(m_Data.item);
            // A missing template leaves the slot with an empty name and no icon.
            if(t_MaterialTle != null)
            {
                // The name is shown as name*count, so a template name with num 5 gives name*5.
                m_Label_Name.GetComponent<UILabel>().text = string.Format("{0}*{1}",t_MaterialTle.strName,m_Data.num);
                
                m_Icon_Material.SetActive(true);
                
                // The picture arrives later from DownloadManager, keyed by the template's nID; the
                // check compares references, not field values.
                DownloadManager.GetInit().LoadTexture(t_MaterialTle.nID,
                delegate(UnityEngine.Texture pic){
                    // A slot given other goods meanwhile keeps their picture.
                    if(m_Data == data)
                    {
                        m_Icon_Material.GetComponent<UITexture>().mainTexture = pic;
                    }
                });
            }
            break;
            
            case EGameItemType.EITEM_TYPE_ATTIRE:
            AttireTle t_AttireTle = Singleton<AttireTleHelper>.InStance().FindAttireTle(m_Data.item);
            if(t_AttireTle != null)
            {
                m_Label_Name.GetComponent<UILabel>().text = string.Format("{0}*{1}",t_AttireTle.strName,m_Data.num);
                //设置等级
                for(int i=0;i<m_Lv_List.Count;i++)
                {
                    // Lights only the marker whose position matches the level: nLv 3 shows index
                    // 2, and a level of 0 or past the list shows none.
                    if(i+1 == t_AttireTle.nLv)
                    {
                        m_Lv_List[i].SetActive(true);
                    }
                    else
                    {
                        m_Lv_List[i].SetActive(false);
                    }
                }
                
                m_Icon_Attire.SetActive(true);
                
                // Attire pictures are keyed by nItemID, unlike materials, which use nID.
                DownloadManager.GetInit().LoadTexture(t_AttireTle.nItemID,
                delegate(UnityEngine.Texture pic){
                    // A slot given other goods meanwhile keeps their picture.
                    if(m_Data == data)
                    {
                        m_Icon_Attire.GetComponent<UITexture>().mainTexture = pic;
                    }
                });
            }
            break;
            
            case EGameItemType.EITEM_TYPE_POWER:
            m_Icon_Power.SetActive(true);
            // Power has no template lookup; the label is language text 50292 followed by num.
            m_Label_Name.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50292);
            m_Label_Name.GetComponent<UILabel>().text += string.Format("{0}",m_Data.num);
            break;
            
            default:
            break;
        }
        
        //参照
        if(m_Data.refer == (int)EGroupGoodsReferLV.EGROUPGOODS_REFER_NEW)
        {
            m_New_Obj.SetActive(true);
        }
        else if(m_Data.refer == (int)EGroupGoodsReferLV.EGROUPGOODS_REFER_NORMAL)
        {
            m_Commend_Obj.SetActive(true);
        }
        else if(m_Data.refer == (int)EGroupGoodsReferLV.EGROUPGOODS_REFER_INTENSE)
        {
            m_BigCommend_Obj.SetActive(true);
        }
        
        m_Money_Obj.SetActive(false);
        m_Gem_Obj.SetActive(false);
        m_Label_Price_Old.SetActive(true);
        
        // ctype picks the currency icon, and other values show neither icon.
        switch((EGameItemType)m_Data.ctype)
        {   
            case EGameItemType.EITEM_TYPE_MONEY:
            m_Money_Obj.SetActive(true);
            break;
            
            case EGameItemType.EITEM_TYPE_GEM:
            m_Gem_Obj.SetActive(true);
            break;
            
            default:
            break;
        }
        
        m_Label_Price_Now.GetComponent<UILabel>().text = string.Format("{0}",m_Data.cost);
        m_Label_Price_Old.GetComponent<UILabel>().text = string.Format("{0}",m_Data.price);
        
        // Region 2 goods show only the current price.
        if(m_Data.region == 2)
        {
            m_Label_Price_Old.GetComponent<UILabel>().text = string.Empty;
            m_Label_Price_Old.SetActive(false);
        }

        //设置购买按钮，如果已经购买了就灰色了
        bool  t_isBuy = true;
        // Goods whose id is in mBuyRecord get text 50293 and an unclickable button; other goods
        // get 50294 and a clickable one.
        if(Singleton<GroupBuyHelper>.InStance().mBuyRecord.Contains(m_Data.id))
        {
            t_isBuy = true;
        }
        else
        {
            t_isBuy = false;
        }
        
        if(t_isBuy){
            m_Label_Buy.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50293);
            m_Button_Buy.GetComponent<BoxCollider>().enabled = false;
        }else{
            m_Label_Buy.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50294);
            m_Button_Buy.GetComponent<BoxCollider>().enabled = true;
        }
        
        
        //如果是右侧特惠礼包，就没有限购一说
        if(m_Data.region == 2)
        {
            // Region 2 overrides the bought state: text 50295 is shown and the button stays
            // clickable even after a purchase.
            m_Label_Buy.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50295); 
            m_Button_Buy.GetComponent<BoxCollider>().enabled = true;
        }
        
        // Deactivated and reactivated after the collider change so that its OnDisable and OnEnable
        // handlers run.
        m_Button_Buy.SetActive(false);
        m_Button_Buy.SetActive(true);
    }

    void Buy()
    {   
        //如果是金币购买
        if(m_Data.ctype == 1)
        {
            // ctype 1 is checked against GetMoney and ctype 2 against GetGem, and any other ctype
            // does nothing. A cost equal to the balance is allowed.
            if(m_Data.cost > Singleton<PlayerHelper>.InStance().GetMoney())
            {
                // When funds are short, the pay-tip window is opened and sent Reset with the gold
                // tip type, and no request is made.
                Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
                Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset",EUI_Type.PayTip_Gold,SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                SendBuyMsgToServer();
            }
        }
        else if(m_Data.ctype == 2)
        {
                        if(m_Data.cost > Singleton<PlayerHelper>.InStance().GetGem())
            {
                Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
                // Same short-funds path as gold, but with the gem tip type.
                Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset",EUI_Type.PayTip_Gem,SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                SendBuyMsgToServer();
            }
        }
        
    }
    
    void SendBuyMsgToServer()
    {
        Singleton<GroupBuyHelper>.InStance().OnAskBuyGroupBuyItem(m_Data.id,delegate(JObject resp){
            // The casts need result and item.type/param to be present and convertible to int.
            int t_result = (int)resp["result"] ;
                       
            if(t_result == (int)E_EACT.E_EACT_SUCCEED)
            {
                ItemDesc t_ItemDesc = new ItemDesc();
                t_ItemDesc.type = (int)resp["item"]["type"];
               t_ItemDesc.param = (int)resp["item"]["param"];
               
               GameData.ShowItemGet(t_ItemDesc);
            }
            else
            {
                // Any non-success result is passed to GameData.ShowNotice as its code.
                GameData.ShowNotice(t_result);
            }
            
            // Sent on both outcomes, so every slot, this one included, is rebuilt through
            // RefreshElement and SetData from the helper's current goods and records.
            Base.GetInit().GetWindow("Panel-WholeSaleWindow").SendMessage("RefreshElement",SendMessageOptions.DontRequireReceiver);

        });
    }
}
