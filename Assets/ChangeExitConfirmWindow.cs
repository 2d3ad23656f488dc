/*
 * Confirmation dialog for leaving the clothing change. Reset stores which screen to return to.
 * Cancel plays the end animation and hides the panel half a second later. Confirm opens a loading
 * overlay; 1.45 seconds later ToExit strips every avatar part, clears all clothing asset bundles
 * and switches to the screen chosen by the stored type. Reset should run before confirming,
 * because otherwise the field keeps its earlier or default value.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

/// <summary>
/// 剥光光的时候来这返回游戏/商店
/// </summary>
public class ChangeExitConfirmWindow : MonoBehaviour {

	public GameObject m_Title_Label;

	/// <summary>
	/// Return target, set only through Reset and read when ToExit runs.
	/// </summary>
	private EUI_Type m_eType;

	public GameObject mScaleObj;

	public GameObject mButtonConfirm;
	public GameObject mButtonCancel;
	
	// Use this for initialization
	void Start () {
		UIEventListener.Get(mButtonConfirm).onClick = ExitConfirm;
		UIEventListener.Get(mButtonCancel).onClick = Close;
		
		m_Title_Label.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50407);
	}
	
	public void Reset(EUI_Type eType){
		m_eType = eType;
	}

	void Close(GameObject go){
		mScaleObj.GetComponent<Animator>().Play("end");
		// The 0.5 second delay lets the end animation play before the panel is deactivated.
		this.Invoke("ToClose",0.5f);	
	}

	void ToClose(){
		Base.GetInit().GetWindow("Panel-ChangeExit").SetActive(false);
	}

	void ExitConfirm(GameObject go){
		SmallLoading.GetInit().Open(5,true);
		// The loading overlay is open for the whole delay, so it is up while the teardown in
		// ToExit runs.
		this.Invoke("ToExit",1.45f);
	}


	/// <summary>
	/// 确认退出，返回上级场景.
	/// </summary>
	void ToExit(){
		// Sets each part from 0 up to, but not including, AVTMAX to 0, so the avatar info holds no
		// clothing when the screen is left.
		for( int i = 0;i < (int)AttireTle.EAvtPart.AVTMAX;i++){
			GameData.ModifyAvtInfo((AttireTle.EAvtPart)i,0);
		}
		
		ClothingResManager.GetInit().ClearAllAssetBundle(true);
		
		// FreeChange and MissionChange go back to the world map and send ChangeLevel, Beauty goes
		// to the beauty panel, and PK goes to the friend window. Only Beauty and PK close the
		// loading overlay here. Any other type changes nothing, but this panel is still hidden
		// below.
		switch(m_eType){
		case EUI_Type.FreeChange:
			Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(true);
			Base.GetInit().GetWindow("Panel-WorldMapWindow").SendMessage("Reset",SendMessageOptions.RequireReceiver);
			Base.GetInit().SendMessage("ChangeLevel",SendMessageOptions.RequireReceiver);
			Base.GetInit().m_Girl.SendMessage("HideAll",SendMessageOptions.RequireReceiver);
			Base.GetInit().m_Girl.SetActive(false);
			Base.GetInit().GetWindow("Panel-ChangeClothing").SetActive(false);
			Base.GetInit().DeleteWindow("Panel-ChangeClothing");//节省内存，不再显示的时候进行删除
			break;
		case EUI_Type.MissionChange:
			Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(true);
			Base.GetInit().GetWindow("Panel-WorldMapWindow").SendMessage("Reset",SendMessageOptions.RequireReceiver);
			Base.GetInit().SendMessage("ChangeLevel",SendMessageOptions.RequireReceiver);
			Base.GetInit().m_Girl.SendMessage("HideAll",SendMessageOptions.RequireReceiver);
			Base.GetInit().m_Girl.SetActive(false);
			Base.GetInit().GetWindow("Panel-ChangeClothing").SetActive(false);
			Base.GetInit().DeleteWindow("Panel-ChangeClothing");//节省内存，不再显示的时候进行删除

			// tongji
			StatAgent.failLevel(Singleton<PlayerHelper>.InStance().mPoint.ToString());

			break;
		case EUI_Type.Beauty:
			Base.GetInit().GetWindow("Panel-Attire-Beauty").SetActive(true);
			Base.GetInit().GetWindow("Panel-Attire-Beauty").SendMessage("Reset",SendMessageOptions.RequireReceiver);
			Base.GetInit().m_Girl.SendMessage("HideAll",SendMessageOptions.RequireReceiver);
			Base.GetInit().m_Girl.SetActive(false);
			Base.GetInit().GetWindow("Panel-ChangeClothing").SetActive(false);
			Base.GetInit().DeleteWindow("Panel-ChangeClothing");//节省内存，不再显示的时候进行删除
			SmallLoading.GetInit().Close(E_CloseType.All);
			break;
		case EUI_Type.PK:
			Base.GetInit().GetWindow("Panel-FriendWindow").SetActive(true);
			Base.GetInit().m_Girl.SendMessage("HideAll",SendMessageOptions.RequireReceiver);
			Base.GetInit().m_Girl.SetActive(false);
			Base.GetInit().GetWindow("Panel-ChangeClothing").SetActive(false);
			Base.GetInit().DeleteWindow("Panel-ChangeClothing");//节省内存，不再显示的时候进行删除
			SmallLoading.GetInit().Close(E_CloseType.All);
			break;
		default:
			break;
		}

		Base.GetInit().GetWindow("Panel-ChangeExit").SetActive(false);
	}
}
