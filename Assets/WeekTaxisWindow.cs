/*
 * Shows last week's ranking as a list of players and, for a chosen player, the worn items, while
 * dressing a shared girl model to match. Each time the window is enabled, the lists are cleared
 * and the user panel is replayed; for the Beauty type a ranking request is posted. The response is
 * parsed into TaxisData entries, which SetData pushes into a fixed pool of user rows before
 * dressing the model as the first entry. SelectOne fills the attire row pool with the chosen
 * player's item ids. A background press returns to the user list, and closing reopens the beauty
 * panel and deletes this window.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class WeekTaxisWindow : MonoBehaviour 
{
	public GameObject		mUserPrefab;		//用户条目Prefab
	public GameObject		mAttirePrefab;		//服饰条目Prefab
	
	public GameObject		mScrollObj_User;
	public GameObject 		mGridObj_User;
	
	public GameObject		mScrollObj_Attire;
	public GameObject 		mGridObj_Attire;

	public GameObject		mUserBG;
	public GameObject		mAttireBG;
	
	public GameObject 		mAinTaxis;
	public UILabel			mLabelAinTaxis;
	
	public UILabel 			mLabelTitle;
	public UILabel 			mLabelUserName;
	public GameObject		mBG;
	public GameObject		mButtonClose;

	/// <summary>
	/// Static, so it is shared by every instance; OnEnable only sends a request, and ToExit only
	/// reopens a panel, when it is Beauty.
	/// </summary>
	public static EUI_Type		m_eType = EUI_Type.Beauty;
	/// <summary>
	/// Row 0 is the prefab object itself, followed by 50 clones, so 51 user rows exist.
	/// </summary>
	private List<GameObject>	mUserList		= new List<GameObject>();
	private List<GameObject>	mAttireList		= new List<GameObject>();
	private List<TaxisData>		mData			= new List<TaxisData>();
	private List<int>			mAttireData		= new List<int>();
	/// <summary>
	/// True while the user list is showing; ReturnToUserList ignores presses in that state.
	/// </summary>
	private bool				mUserState		= false;
	/// <summary>
	/// Uid of the player the model is currently dressed as; SelectOne skips re-dressing when it
	/// matches.
	/// </summary>
	private string				mLastUserGuid	= string.Empty;
	/// <summary>
	/// 0 means no rank; SetData shows a not-yet-rated text in that case.
	/// </summary>
	private int					mOwn			= 0;		//自身排名

	void Start () 
	{
		mLabelTitle.text = "上周排名";
		UIEventListener.Get(mBG).onPress			= ReturnToUserList;
		UIEventListener.Get(mButtonClose).onClick	= Close;
		
		// Unity calls OnEnable before Start, so the first OnEnable refresh runs over empty pools;
		// the pools are built and refreshed here instead.
		CreateElement_User();
		CreateElement_Attire();

		RefreshElement_User();
		RefreshElement_Attire();
	}
	private void CreateElement_User()
	{
		int nCreateNum 	= 50;
		// SetIndex(i + 1) below gives the prefab row rank 1, clone "0" rank 2, and so on up to
		// rank 51.
		mUserList.Add(mUserPrefab);
		for(int i = 0 ; i < nCreateNum ; i ++)
		{
			GameObject goCreate	= (GameObject)Instantiate(mUserPrefab);
			goCreate.name		= i.ToString();
			
			goCreate.transform.parent		= mGridObj_User.transform;
			goCreate.transform.localScale	= new Vector3(1.0f, 1.0f, 1.0f);
			
			mUserList.Add(goCreate);
		}
		
		// Sent once every clone has been parented, so the grid lays them all out in one pass.
		mGridObj_User.SendMessage("Reposition", SendMessageOptions.DontRequireReceiver);
		mScrollObj_User.SendMessage("ResetPosition", SendMessageOptions.DontRequireReceiver);
		
		for(int i = 0 ; i < mUserList.Count ; i ++)
		{
			mUserList[i].GetComponent<WeekTaxisUser_Element>().SetIndex(i + 1);
		}
	}
	private void CreateElement_Attire()
	{
		int nCreateNum 	= 20;
		// Same layout as the user pool: the prefab plus 20 clones gives 21 attire rows.
		mAttireList.Add(mAttirePrefab);
		for(int i = 0 ; i < nCreateNum ; i ++)
		{
			GameObject goCreate	= (GameObject)Instantiate(mAttirePrefab);
			goCreate.name		= i.ToString();
			
			goCreate.transform.parent		= mGridObj_Attire.transform;
			goCreate.transform.localScale	= new Vector3(1.0f, 1.0f, 1.0f);
			
			mAttireList.Add(goCreate);
		}
		
		mGridObj_Attire.SendMessage("Reposition", SendMessageOptions.DontRequireReceiver);
		mScrollObj_Attire.SendMessage("ResetPosition", SendMessageOptions.DontRequireReceiver);
		
		for(int i = 0 ; i < mAttireList.Count ; i ++)
		{
			mAttireList[i].GetComponent<WeekTaxisAttire_Element>().SetIndex(i + 1);
		}
	}
	private void OnEnable()
	{
		mData.Clear();
		mAttireData.Clear();

		RefreshElement_User();
		RefreshElement_Attire();
		
		mAttireBG.SetActive(false);
		mAinTaxis.SetActive(false);
		
		// Turning the object off and on resets its Animator, so "show" starts from the beginning.
		mUserBG.SetActive(false);
		mUserBG.SetActive(true);
		mUserBG.GetComponent<Animator>().Play("show");
		mUserState						= true;
		mLabelUserName.text				= string.Empty;

		if(m_eType == EUI_Type.Beauty)
		{
			WeekTaxis_Beauty();
		}
	}
	/// <summary>
	/// Binds row i to entry i and hides the rest; with 10 entries, rows 0–9 show and rows 10–50 are
	/// hidden. Entries past the last row are not shown.
	/// </summary>
	private void RefreshElement_User()
	{
		for(int i = 0 ; i < mUserList.Count ; i ++)
		{
			if(i >= mData.Count)
			{
				mUserList[i].SetActive(false);
			}
			else
			{
				mUserList[i].SetActive(true);
				mUserList[i].GetComponent<WeekTaxisUser_Element>().SetData(mData[i]);
			}
		}
	}
	private void RefreshElement_Attire()
	{
		for(int i = 0 ; i < mAttireList.Count ; i ++)
		{
			if(i >= mAttireData.Count)
			{
				mAttireList[i].SetActive(false);
			}
			else
			{
				mAttireList[i].SetActive(true);
				mAttireList[i].GetComponent<WeekTaxisAttire_Element>().SetData(mAttireData[i]);
			}
		}
	}
	//查看某人服装
	public void SelectOne(TaxisData data)
	{
		// Clearing the flag lets the next background press return to the user list.
		mUserState 					= false;
		mLabelUserName.text 		= data.strName;
		
		mAttireData.Clear();
		mAttireData.Add(data.avtData.nHair_ID);
		mAttireData.Add(data.avtData.nCoat_ID);
		mAttireData.Add(data.avtData.nUpDress_ID);
		mAttireData.Add(data.avtData.nDownDress_ID);
		mAttireData.Add(data.avtData.nOnePieceDress_ID);
		mAttireData.Add(data.avtData.nStocking_ID);
		mAttireData.Add(data.avtData.nShoes_ID);
		mAttireData.Add(data.avtData.nDeck_Head_ID);
		mAttireData.Add(data.avtData.nDeck_Ear_ID);
		mAttireData.Add(data.avtData.nDeck_Neck_ID);
		mAttireData.Add(data.avtData.nDeck_Hand_ID);
		mAttireData.Add(data.avtData.nDeck_Middle_ID);
		mAttireData.Add(data.avtData.nDeck_Leg_ID);
		mAttireData.Add(data.avtData.nDeck_Other_ID);
		mAttireData.Add(data.avtData.nDeck_Bag_ID);
		
		// Ids of zero or below are treated as empty slots and dropped; a player wearing only hair
		// and shoes ends with two rows.
		List<int> tempList	= new List<int>();
		for(int i = 0 ; i < mAttireData.Count ; i ++)
		{
			if(mAttireData[i] > 0) tempList.Add(mAttireData[i]);
		}
		mAttireData			= tempList;
		
		DownloadManager.GetInit().ClearAllTexture();
		mUserBG.GetComponent<Animator>().Play("hide");
		
		mAttireBG.SetActive(false);
		mAttireBG.SetActive(true);
		mAttireBG.GetComponent<Animator>().Play("show");
		RefreshElement_Attire();
		mScrollObj_Attire.SendMessage("ResetPosition", SendMessageOptions.DontRequireReceiver);
		
		
		// For the same player the attire panel is still refreshed, but the model and its bundles
		// are kept.
		if(string.Compare(mLastUserGuid, data.strUid) == 0)
		{
			return;
		}
		
		mLastUserGuid 		= data.strUid;
		
		// Old attire and asset bundles are cleared before Reset, so the new outfit loads fresh.
		Base.GetInit().m_Girl.GetComponent<ClothingManager>().DeleteAttire(true);
		ClothingResManager.GetInit().ClearAllAssetBundle(true);
		
		Base.GetInit().m_Girl.SendMessage("Reset", 		data.avtData, 	SendMessageOptions.DontRequireReceiver);
		Base.GetInit().m_Girl.SendMessage("ShowGirl", 	SendMessageOptions.DontRequireReceiver);
		
		RefreshSelectSign(data.strUid);
	}
	private void RefreshSelectSign(string uid)
	{
		for(int i = 0 ; i < mUserList.Count ; i ++)
		{
			mUserList[i].GetComponent<WeekTaxisUser_Element>().RefreshSelectSign(uid);
		}
	}
	private void ReturnToUserList(GameObject go, bool bPress)
	{
		// Only the press-down event acts; the release is ignored.
		if(bPress)
		{
			if(mUserState)	return;

			mUserState		= true;
			mAttireBG.GetComponent<Animator>().Play("hide");
			mUserBG.SetActive(false);
			mUserBG.SetActive(true);
			mUserBG.GetComponent<Animator>().Play("show");
		}
	}
	
	
	//获取上周美容达人
	private void WeekTaxis_Beauty()
	{
		CSAskLastWeenkRanking cSInfo 	= new CSAskLastWeenkRanking();
		UnityHttpHelper.InStance().Post(cSInfo, 10000, delegate(JObject respctx)
		{
			int result 	= (int)respctx["result"];
			
			DebugLogManager.Log("装扮评选赛上周排行榜操作结果:" + result);
			if(result == (int)PlayerRequstState.RS_ASKLASTWEENKRANKING_SUC)
			{
				List<TaxisData> taxisDatalist		= new List<TaxisData>();
				// Each ranking element must carry uid, name, avt and score; a missing or
				// non-numeric score makes int.Parse throw.
				JArray rank_pair_array				= JArray.Parse(respctx["ranking"].ToString());
				for(int i = 0 ; i < rank_pair_array.Count ; i ++)
				{
					TaxisData data			= new TaxisData();
					data.strUid				= (string)rank_pair_array[i]["uid"];
					data.strName			= (string)rank_pair_array[i]["name"];
					data.avtData			= GameData.String_To_AvtData((string)rank_pair_array[i]["avt"]);
					data.nScore				= int.Parse(rank_pair_array[i]["score"].ToString());
					taxisDatalist.Add(data);
				}
				// The rank from the server can be replaced by OwnTest in SetData when the local
				// player's uid appears in the list.
				mOwn						= int.Parse(respctx["own"].ToString());
				
				SetData(taxisDatalist);
			}
			else
			{
				GameData.ShowNotice(result);
			}
		});
	}
	
	//设置数据
	private void SetData(List<TaxisData> data)
	{
		mData			= data;
		OwnTest();
		RefreshElement_User();
		
		// The model is dressed as rank 1 and its uid is recorded, so selecting that row later
		// skips the reload.
		if(mData.Count > 0)
		{
			Base.GetInit().m_Girl.GetComponent<ClothingManager>().DeleteAttire(true);
			Base.GetInit().m_Girl.SendMessage("Reset", 		mData[0].avtData, 	SendMessageOptions.DontRequireReceiver);
			Base.GetInit().m_Girl.SendMessage("ShowGirl", 	SendMessageOptions.DontRequireReceiver);
			mLabelUserName.text 	= mData[0].strName;
			mLastUserGuid 			= mData[0].strUid;

			mAinTaxis.SetActive(true);
			if(mOwn == 0)
			{
				mLabelAinTaxis.text 	= "您暂未被评分";
			}
			else
			{
				mLabelAinTaxis.text 	= string.Format("No.{0}", mOwn);
			}
			
			RefreshSelectSign(mData[0].strUid);
		}
		
		// With no entries, a confirm window opens that calls ToExit by name through strFunction.
		if(mData.Count == 0)
		{
			ConfirmInfo confirm 		= new ConfirmInfo();
			confirm.srcObj				= this.gameObject;
			confirm.strText				= "尚未有人参赛";
			confirm.strFunction			= "ToExit";
			Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
			Base.GetInit().GetWindow("Panel-ConfirmWindow").GetComponent<ConfirmWindow>().Open(confirm);
		}
	}
	
	private void Close(GameObject go)
	{
		ToExit ();
	}
	private void ToExit()
	{
		switch(m_eType)
		{
		case EUI_Type.Beauty:		Base.GetInit().GetWindow("Panel-Attire-Beauty").SetActive(true);		break;
		}

		// The model is hidden and its bundles are freed before this window is deleted.
		Base.GetInit().m_Girl.GetComponent<ClothingManager>().HideAll();
		Base.GetInit().m_Girl.SetActive(false);
		ClothingResManager.GetInit().ClearAllAssetBundle(true);

		Base.GetInit().DeleteWindow("Panel-WeekTaxisWindow");
	}
	/// <summary>
	/// Performs a linear search for the local uid, and the rank is its 1-based position: a match at
	/// index 2 gives mOwn 3. If there is no match, mOwn keeps its previous value.
	/// </summary>
	private void OwnTest()
	{
		for(int i = 0 ; i < mData.Count ; i ++)
		{
			if(string.Compare(Singleton<PlayerHelper>.InStance().mUID, mData[i].strUid) == 0)
			{
				mOwn = i + 1;
				break;
			}
		}
	}
}
