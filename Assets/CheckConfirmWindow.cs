/*
 * Confirmation window for putting an attire item up for sale. Reset loads the item and sets the
 * price back to 100. The price can be typed into the label, where Update parses and caps it each
 * frame, or stepped with Price_Add. Confirm sends the sale request for the slot set by
 * SetCheckIndex and returns to the shop at once; the reply later opens the check window or shows
 * an error notice.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

public class CheckConfirmWindow : MonoBehaviour {

	public GameObject m_Label_Tip;
	public GameObject m_Label_Confirm;
	public GameObject m_Label_Cancel;
	public GameObject m_IconObj;
	public GameObject m_Label_Price;

	/// <summary>
	/// Sale slot index passed to the add-item request; it is set through SetCheckIndex.
	/// </summary>
	private int m_nCheckIndex = 0;

	private AttireTle m_Data = new AttireTle();

	/// <summary>
	/// Current price in gems, held between m_nSalePrice_Min and 9999 by Price_Add and Confirm.
	/// </summary>
	private int m_nGem = 100;

	private int m_nSalePrice_Min = 100;

	void OnEnable () {
		m_Label_Tip.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50409);
		m_Label_Confirm.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50410);
		m_Label_Cancel.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50411);
	}
	
	// Update is called once per frame
	void Update () {
		string strPrice = m_Label_Price.GetComponent<UILabel>().text;

		// Empty text means Reset found no item, so the price is left alone.
		if( strPrice.Length == 0 ){
			return;
		}

		// Text that is not a number gives back the last price.
		int nGem;
		if( !int.TryParse(strPrice, out nGem) ){
			nGem = m_nGem;
		}
		
		// The price is kept at most 9999, for example 12000 becomes 9999; the sale minimum is
		// applied on Confirm, so a price can be typed digit by digit.
		m_nGem = Mathf.Min(nGem , 9999);

		m_Label_Price.GetComponent<UILabel>().text = string.Format("{0}",m_nGem);
	}


	void Reset(int nID){
		m_Data = Singleton<AttireTleHelper>.InStance().FindAttireTle(nID);

		m_nGem = 100;

		// With no matching item the icon and price are cleared, and the empty price text makes
		// Update skip parsing.
		if(m_Data == null){
			m_IconObj.GetComponent<UITexture>().mainTexture = null;
			m_Label_Price.GetComponent<UILabel>().text = "";
			return;
		}

		DownloadManager.GetInit().LoadTexture(m_Data.nItemID, (pic =>{
			m_IconObj.GetComponent<UITexture>().mainTexture = pic;
		}));



		m_Label_Price.GetComponent<UILabel>().text = string.Format("{0}",m_nGem);
		
	}

	void SetCheckIndex(int nIndex){
		m_nCheckIndex = nIndex;
	}

	void Price_Add( bool bAdd ){
		if( bAdd ){
			m_nGem++;
		}else{
			m_nGem--;
		}

		// Stepping down from 100 gives 99, which is clamped back to 100.
		m_nGem =  Mathf.Clamp(m_nGem , m_nSalePrice_Min , 9999);
		
		m_Label_Price.GetComponent<UILabel>().text = string.Format("{0}",m_nGem);
	}
	
	void Confirm(){
		m_nGem =  Mathf.Clamp(m_nGem , m_nSalePrice_Min , 9999);

		// The reply arrives after the windows below have already been switched.
		Singleton<ShopHelper>.InStance().OnAskOnlineAddItem(m_nCheckIndex, m_Data.nItemID, m_nGem, (JObject resp)=>{
			int nResult = (int)resp["result"];
			if( nResult == (int)E_EACT.E_EACT_SUCCEED){
				Base.GetInit().GetWindow("Panel-CheckWindow").SetActive(true);
				// Reset(false) shows the cached sale list without asking the server again.
				Base.GetInit().GetWindow("Panel-CheckWindow").SendMessage("Reset",false,SendMessageOptions.RequireReceiver);
			}else{
				GameData.ShowNotice(nResult);
			}
		});

		Base.GetInit().GetWindow("Panel-CheckConfirm").SetActive(false);

		Base.GetInit().GetWindow("Panel-ClothingList").SetActive(false);
		Base.GetInit().GetWindow("Panel-AinShop").SetActive(true);
		Base.GetInit().GetWindow("Panel-AinShop").SendMessage("Reset",SendMessageOptions.RequireReceiver);
		Base.GetInit().GetScene("AinShop-Scene").SetActive(true);
		Base.GetInit().GetScene("AinShop-Scene").SendMessage("Reset",SendMessageOptions.RequireReceiver);


	}
}
