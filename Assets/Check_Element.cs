/*
 * One sale slot in the check window. SetData shows the item icon and its price followed by a
 * language suffix. A click leaves the shop for the clothing list and passes this slot's index, so
 * an item can be chosen for that slot.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

public class Check_Element : MonoBehaviour {

	public int m_nIndex = 0;

	public GameObject m_Icon_Obj;

	public GameObject  m_Price_Obj;


	void SetData(CheckWindow.AttireInfo info){
		// ID 0 is an empty slot and shows no icon.
		if( info.nID == 0 ){
			m_Icon_Obj.GetComponent<UITexture>().mainTexture = null;
		}else{
			DownloadManager.GetInit().LoadTexture(info.nID, (pic =>{
				m_Icon_Obj.GetComponent<UITexture>().mainTexture = pic;
			}));
		}
		m_Price_Obj.GetComponent<UILabel>().text = string.Format("{0}",info.nPrice);
		m_Price_Obj.GetComponent<UILabel>().text += Singleton<LanguageHelper>.InStance().FindLanguage(50408);
	}

	void ClearTexture(){
		m_Icon_Obj.GetComponent<UITexture>().mainTexture = null;
	}


	void OnClick(){
		Base.GetInit().GetWindow("Panel-Cover-Check").SendMessage("Cover_Next",SendMessageOptions.RequireReceiver);
		Base.GetInit().GetWindow("Panel-CheckWindow").SetActive(false);
		
		Base.GetInit().GetWindow("Panel-AinShop").SetActive(false);
		Base.GetInit().GetScene("AinShop-Scene").SetActive(false);
		
		Base.GetInit().GetWindow("Panel-ClothingList").SetActive(true);
		// AVTMAX is passed here in place of a single part.
		Base.GetInit().GetWindow("Panel-ClothingList").SendMessage("Reset",AttireTle.EAvtPart.AVTMAX,SendMessageOptions.RequireReceiver);
		Base.GetInit().GetWindow("Panel-ClothingList").SendMessage("SetCheckIndex",m_nIndex,SendMessageOptions.RequireReceiver);
	}
}
