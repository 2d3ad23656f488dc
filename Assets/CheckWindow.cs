/*
 * Shows the player's sale slots. Each element gets the item ID and price at its own index in
 * ShopHelper's cached lists. Reset can first refresh those lists from the server, and UnCheckOne
 * withdraws one slot's item and gives it back to the player.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class CheckWindow : MonoBehaviour {

	public GameObject m_Label_Title;

	public List<GameObject> m_ElementList = new List<GameObject>();

	public struct AttireInfo {
		public int nID;
		public int nPrice;
	}

	// Use this for initialization
	void Start () {
		m_Label_Title.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50412);
	}
	
	void Reset( bool bRequestData){
		RefreshElement();
		if( bRequestData ){
			Singleton<ShopHelper>.InStance().OnAskOnlineShopContent((JObject resp) =>{
				int nResult = (int)resp["result"];
				if( nResult == (int)E_EACT.E_EACT_SUCCEED){
					RefreshElement();
				}else{
					GameData.ShowNotice(nResult);
				}
			});		
		}
	}

	void RefreshElement(){

		// ShopHelper's two sale lists must have at least as many entries as m_ElementList.
		for( int i = 0 ; i < m_ElementList.Count;i++){
			AttireInfo info;
			info = new AttireInfo();
			info.nID = Singleton<ShopHelper>.InStance().mOnlineSaleItemID[i];
			info.nPrice = Singleton<ShopHelper>.InStance().mOnlineSalePrize[i];
			m_ElementList[i].SendMessage("SetData",info,SendMessageOptions.RequireReceiver);
		}
	}

	void UnCheckOne(int nIndex){

		m_ElementList[nIndex].SendMessage("ClearTexture",SendMessageOptions.RequireReceiver);

		// An ID of 0 marks an empty slot, so no removal request is sent.
		if( Singleton<ShopHelper>.InStance().mOnlineSaleItemID[nIndex] == 0 ){
			Debug.Log("撤销寄售，物品 == 0，中断");
			return;
		}

		Singleton<ShopHelper>.InStance().OnAskOnlineRemoveItem(nIndex, (JObject resp)=>{
			int nResult = (int)resp["result"];
			int nItemOID = (int)resp["iid"];//衣服的唯一Key
			
			if( nResult == (int)E_EACT.E_EACT_SUCCEED){
				ItemDesc item = new ItemDesc();
				item.type = (int)ItemDesc.EType.Attire;
				item.FillParam(nItemOID,1);
				DownloadManager.GetInit().UnLoadTexture(nItemOID);
				GameData.ShowItemGet(item);
			}else{
				GameData.ShowNotice(nResult);
			}
			// Runs on both success and failure, so the slots always show the cached lists after
			// the reply.
			RefreshElement();
		});
	}
}
