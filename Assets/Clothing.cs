/*
 * Scrolling list of attire items. Start builds a fixed pool of hidden elements. SetClothingData
 * sorts the given items by nMissionAcitve, shows one element per item, places the depot button
 * under the last one and sends scroll bounds to other components on this object. A press held for
 * more than 0.5 seconds on an item (PressOne) opens its info panel until the press ends or a drag
 * starts.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class Clothing : MonoBehaviour {

	public GameObject m_Label_Title;

	public GameObject m_AttireInfo_Obj;

	public GameObject m_IconObj;
	public GameObject m_NameLabel;
	public GameObject m_InfoLabel;

	public List<GameObject> m_Lv_List = new List<GameObject>();

	//按钮按下的时间点
	private float m_ftPressTime = 0.0f;

	public GameObject	m_Element_Prefab;
	public GameObject	m_PosObj;

	/// <summary>
	/// Scroll bounds in world units; m_ftMinTop starts in pixels and is converted once in Start.
	/// </summary>
	private float m_ftMaxTop = 0.0f;
	private float m_ftMinTop = 820.0f;
	private float m_ftDest_Y = 0.0f; 

	public GameObject m_Button_ToDepot;

	private List<AttireTle> m_Data = new List<AttireTle>();

	private List<GameObject> m_ElementList = new List<GameObject>();

	/// <summary>
	/// Replaced in Start by DepotWindow.GetElementMax().
	/// </summary>
	private int m_nElementNum = 300;
	private float m_ftVSpace = 320.0f;//像素单位
	private int m_nElementNumPerPage = 3;

	// Use this for initialization
	void Start () {
		m_Label_Title.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50413);

		m_nElementNum = DepotWindow.GetElementMax();

		Vector3 pos = m_PosObj.transform.position;

		// Converts pixels to world units: 320 * 0.001041667 gives about 0.333 units between rows.
		float ftSpace = m_ftVSpace * 0.001041667f;

		for( int i = 0;i < m_nElementNum;i++){
			GameObject obj = (GameObject)(Instantiate(m_Element_Prefab, pos, Quaternion.identity));
			obj.transform.parent = m_PosObj.transform;
			obj.name = string.Format("element-{0}",i);
			// Element indices start at 1.
			obj.SendMessage("SetIndex",i + 1,SendMessageOptions.RequireReceiver);
			pos.y -= ftSpace;
			m_ElementList.Add(obj);
		}

		//先一次性生成，然后切换直接显示成员
		//免得频繁instantiate。
		for( int i = 0;i < m_ElementList.Count;i++){
			m_ElementList[i].SetActive(false);
		}

		m_ftMinTop = m_ftMinTop * 0.001041667f;

		SendMessage("SetMinTop",m_ftMinTop,SendMessageOptions.RequireReceiver);
		m_ftDest_Y = m_ftMinTop;
		SendMessage("SetDest_Y",m_ftDest_Y,SendMessageOptions.RequireReceiver);

		// Pushing the press time an hour ahead keeps ShowAttireInfo hiding the info panel until
		// PressOne sets it.
		m_ftPressTime = Time.time + 3600.0f;
		m_AttireInfo_Obj.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		ShowAttireInfo();
	}

	void SetClothingData( List<AttireTle> data){
		m_Data = data;

		// Bubble sort by nMissionAcitve, ascending; only a strictly greater value swaps, so items
		// with equal values keep their order.
		for( int i = 0;i < m_Data.Count - 1;i++){
			for( int j = 0;j < m_Data.Count - 1 - i; j ++ ){
				if(m_Data[j].nMissionAcitve > m_Data[j + 1].nMissionAcitve){
				AttireTle tle = m_Data[j + 1];
				m_Data[j + 1] = m_Data[j];
				m_Data[j] = tle;
				}
			}
		}

		m_ftDest_Y = m_ftMinTop;
		SendMessage("SetDest_Y",m_ftDest_Y,SendMessageOptions.RequireReceiver);
		
		SendMessage("ResetForce",SendMessageOptions.RequireReceiver);
		
		Vector3 pos = m_PosObj.transform.position;
		pos.y = m_ftDest_Y;
		m_PosObj.transform.position = pos;
		
		// Items beyond the pool size are not shown.
		for( int i = 0; i < m_ElementList.Count;i++){
			if( i >= m_Data.Count ){
				m_ElementList[i].SetActive(false);
			}else{
				m_ElementList[i].SetActive(true);
				m_ElementList[i].SendMessage("SetClothingData",m_Data[i],SendMessageOptions.RequireReceiver);
				if( i < 7 ){
					m_ElementList[i].SendMessage("ShowChangeIcon",SendMessageOptions.RequireReceiver);
				}				
			}
		}

		pos = new Vector3(3.0f,3.0f,0.0f);

		int nIndex = m_Data.Count - 1;
		// With no items the button sits at the first element with a smaller offset; with more
		// items than elements it stays at (3,3,0).
		if( nIndex < 0 ){
			nIndex= 0;
			pos = m_ElementList[nIndex].transform.position;
			pos.x += 0.118f;
			pos.y -= 0.1f;//偏移了字的中心点位置
		}else if( nIndex >= 0 && nIndex < m_ElementList.Count ){
			pos = m_ElementList[nIndex].transform.position;
			pos.x += 0.118f;
			pos.y -= 0.35f;//偏移了字的中心点位置
		}

		m_Button_ToDepot.transform.position = pos;

		// For example, 5 items with 3 per page put the bottom limit 2 rows, about 0.667 units,
		// past m_ftMinTop; 3 or fewer items give a smaller value that is raised to m_ftMinTop.
		m_ftMaxTop = m_ftMinTop + m_ftVSpace * 0.001041667f * (m_Data.Count - m_nElementNumPerPage);

		if( m_ftMaxTop < m_ftMinTop){
			m_ftMaxTop = m_ftMinTop;
		}
		SendMessage("SetMaxTop",m_ftMaxTop,SendMessageOptions.RequireReceiver);

		m_ftPressTime = Time.time + 3600.0f;
		m_AttireInfo_Obj.SetActive(false);
	}

	void DragEvent(Vector2 delta){
		//拖动事件
		m_ftPressTime = Time.time + 3600.0f;
	}

	void PressEvent( bool isDown){
		if( !isDown ){
			m_ftPressTime = Time.time + 3600.0f;
		}
	}

	void PressOne(int nID){

		DownloadManager.GetInit().LoadTexture(nID, (pic =>{
			m_IconObj.GetComponent<UITexture>().mainTexture = pic;
		}));

		AttireTle tle = Singleton<AttireTleHelper>.InStance().FindAttireTle(nID);

		string strInfo = string.Empty;

		m_NameLabel.GetComponent<UILabel>().text = tle.strName;
		strInfo += tle.strDesc;
		
		m_InfoLabel.GetComponent<UILabel>().text = strInfo;

		for( int i = 0; i < m_Lv_List.Count; i ++){
			if( ( i + 1 ) == tle.nLv ){
				m_Lv_List[i].SetActive(true);
			}else{
			    m_Lv_List[i].SetActive(false);
			}
		}

		m_ftPressTime = Time.time;
	}

	void ShowAttireInfo(){
		// Shown once 0.5 seconds pass after PressOne; while it is shown, Panel-Cover-Press
		// receives Cover_Next on every frame.
		if( (m_ftPressTime + 0.5f )< Time.time ){
			m_AttireInfo_Obj.SetActive(true);
			Base.GetInit().GetWindow("Panel-Cover-Press").SendMessage("Cover_Next",SendMessageOptions.RequireReceiver);
		}else{
			m_AttireInfo_Obj.SetActive(false);
		}
	}
}
