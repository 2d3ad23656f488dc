/*
 * Drives the clothes detail popup, where an item can be bought at its table price. Open looks up
 * the table row, and RefreshUI fills in the icon, name, description, star level, whether the item
 * is held, and either the price or where the item comes from. Buy checks that the player has
 * enough of the required currency, asks AttrireDepotHelper to buy the item, shows the item gained,
 * and redraws from the depot that the reply refilled. Pressing the background plays the closing
 * animation, and the window is deleted half a second later.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;

public class AttireInfo_Buy : MonoBehaviour
{

 	public GameObject m_Scale_Obj;
 	public GameObject m_Label_Title;
 	public GameObject m_IconObj;
 	public GameObject m_NameLabel;
 	public GameObject m_InfoLabel;
 	public GameObject mGold;
 	public GameObject mGem;
 	public UILabel mLabelPrice;
 	public GameObject mButtonBuy;
 	public UILabel mLabelBuy;
 	public UILabel mLabelOrigin;
	
 	public GameObject mBG;
 	/// <summary>
 	/// Replaced by Open; Buy and RefreshUI read it, so Open must succeed before either runs.
 	/// </summary>
 	private AttireTle m_Data = new AttireTle();
 	public List<GameObject> m_Lv_List = new List<GameObject>();

 	// Use this for initialization
 	void Start()
 	{
  		m_Label_Title.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50326);
  		mLabelBuy.text = "购买";
  		UIEventListener.Get(mButtonBuy).onClick = Buy;
  		UIEventListener.Get(mBG).onPress = Close;
 	}

 	/// <summary>
 	/// A null row hides the window without drawing it, so no later click works on stale data.
 	/// </summary>
 	public void Open(int nID)
 	{
  		m_Data = Singleton<AttireTleHelper>.InStance ().FindAttireTle(nID);

  		if (m_Data == null) 
            {
                gameObject.SetActive(false);
    			return;
  		}
        RefreshUI();
 	}

 	void RefreshUI()
 	{
  		// Null when the depot has no entry for the item; in that case neither of the held or
  		// not-held notes is added below.
  		AttireInst attireInst = Singleton<AttrireDepotHelper>.InStance().FindAttireInstByID(m_Data.nItemID);

        //-------DownloadUI
        DownloadManager.GetInit().LoadTexture(m_Data.nItemID, delegate (Texture pic)
        {
            m_IconObj.GetComponent<UITexture>().mainTexture = pic;
        });
  		m_NameLabel.GetComponent<UILabel>().text = m_Data.strName;
  		string info = m_Data.strDesc;
  		info += "\n";
  		info += Singleton<LanguageHelper>.InStance().FindLanguage(50330);
       // The mission number sits between two language-table texts, for example the unlock line
       // built around mission 12.
       info += string.Format("{0}", m_Data.nMissionAcitve);
       info += Singleton<LanguageHelper>.InStance().FindLanguage(50331);
  		info += "\n";
        if (attireInst != null)
        {
            if (attireInst.nNum > 0)
            {
                info += "（当前已拥有）";
            }
            else
            {
                info += "（当前未拥有）";
            }
        }
  		m_InfoLabel.GetComponent<UILabel>().text = info;

  		// Only the star object whose index plus one equals nLv is shown; a level of 3 lights index
  		// 2, and 0 or out-of-range lights none.
  		for (int i = 0; i < m_Lv_List.Count; ++i)
  		{
            if (i + 1 == m_Data.nLv)
            {
                m_Lv_List[i].SetActive(true);
            }
            else
            {
                m_Lv_List[i].SetActive(false);       
            }
        }
  		// Both icons and both labels are cleared first, so a redraw after buying never keeps the
  		// previous state.
  		mGold.SetActive(false);
  		mGem.SetActive(false);
  		mLabelPrice.text = string.Empty;
  		mLabelOrigin.text = string.Empty;
  		// A money type other than 1 or 2 shows the price with no currency icon.
  		if (m_Data.nCanSale == 1)
  		{
   			if (m_Data.nDBuyMoneyType == 1)
   			{
    			mGold.SetActive(true);
   			}
   			else if (m_Data.nDBuyMoneyType == 2)
   			{
    			mGem.SetActive(true);
   			}
   			mLabelPrice.text = m_Data.nDbuyPrice.ToString();
   			mButtonBuy.GetComponent<BoxCollider>().enabled = true;
   			// Turning the button off and on sends OnDisable and OnEnable to its components after
   			// the collider change.
   			mButtonBuy.SetActive(false);
   			mButtonBuy.SetActive(true);
  		}
  		else
  		{
   			// When the item is not for sale, its origin text replaces the price and the button
   			// takes no clicks.
   			mLabelOrigin.text = Clothing_Element.GetAttireOrigin((EGameClothOrigin)m_Data.nOrigin);
   			mButtonBuy.GetComponent<BoxCollider>().enabled = false;
   			mButtonBuy.SetActive(false);
   			mButtonBuy.SetActive(true);
  		}
 	}

 	void Close(GameObject go, bool bPress)
 	{
  		// Only the press-down event closes the window; the release is ignored.
  		if (bPress)
  		{
   			m_Scale_Obj.GetComponent<Animator>().Play("end");
   			Invoke("ToDelete", 0.5f);
  		}
 	}

 	void ToDelete()
 	{
  		Base.GetInit().DeleteWindow("Panel-AttireInfo_Buy");
 	}

 	void Buy(GameObject go)
 	{
        // The player is sent to the top-up tip instead of the server when short; for example, 500
        // gold against a price of 800 stops here.
        if (m_Data.nDBuyMoneyType == 1)
        {
            if (Singleton<PlayerHelper>.InStance().GetMoney() < m_Data.nDbuyPrice)
            {
                Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
                Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset", EUI_Type.PayTip_Gold, SendMessageOptions.DontRequireReceiver);
                return;
            }
        }
        else if (m_Data.nDBuyMoneyType == 2)
        {
            if (Singleton<PlayerHelper>.InStance().GetGem() < m_Data.nDbuyPrice)
            {
                Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
                Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset", EUI_Type.PayTip_Gem, SendMessageOptions.DontRequireReceiver);
                return;
            }
        }
        // Type 0 asks for the table price; OnAskBuyCloth has already set money, gems and the depot
        // before this callback runs, so RefreshUI shows the new ownership.
        Singleton<AttrireDepotHelper>.InStance().OnAskBuyCloth(m_Data.nItemID, 0, delegate(JObject resp)
        {
            int result = (int)resp["result"];
            if (result == (int)E_EACT.E_EACT_SUCCEED)
            {
                int clothID = (int)resp["cloth"];
                ItemDesc tagItem = new ItemDesc();
                tagItem.type = (int)EGameItemType.EITEM_TYPE_ATTIRE;
                tagItem.FillParam(clothID, 1);
                GameData.ShowItemGet(tagItem);
                RefreshUI();
            }
            else
            {
                // Any result other than success is shown as a notice, and nothing is redrawn.
                GameData.ShowNotice(result);
            }
        });
 	}
}
