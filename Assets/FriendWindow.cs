/*
 * Runs the friend list window. OnEnable clears its state and fetches the list, then ShowFriendList
 * fills rows one at a time: the first entry reuses the template friendObj, later ones are clones,
 * and each is registered in mFriendMap by name. After that, chat polling calls GetChatCallBack
 * every 5 s and hands unread lines to the matching row. mCurInfo holds the selected friend, which
 * drives the shown avatar and the chat panel. Rows call back into this window to select, update or
 * remove themselves, and OnDisable stops the polling.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class FriendWindow : MonoBehaviour {
	public GameObject grilObj;
	public GameObject friendObj;
	public UIGrid uiGrid;
	public FriendChatInput chatInput;
	public GameObject addObj;
	public GameObject noFriendObj;

	public UIButton closeBtn;
	public UIButton addFriendBtn;
	public UIButton chatAvtBtn;
	public UIButton setAvtBtn;

	private LadiesFriendInfo mCurInfo;
	private LadiesFriendInfo mSelfInfo;

	private List<LadiesFriendInfo> mFriendList = new List<LadiesFriendInfo>();
	/// <summary>
	/// Rows are found by friend name, so a name can map to only one row.
	/// </summary>
	private Dictionary<string, FriendInfo> mFriendMap = new Dictionary<string, FriendInfo>();

	private UIButton lastBtn;

	void Start()
	{
		closeBtn.SetClickEvent(CloseEvent, string.Empty);
		addFriendBtn.SetClickEvent(AddEvent, string.Empty);
		setAvtBtn.SetClickEvent(SetAvtEvent, string.Empty);
		chatAvtBtn.SetClickEvent(ChatEvent, string.Empty);
	}

	void OnEnable()
	{
		mFriendList.Clear();
		mFriendMap.Clear();

		// The template stays hidden until the coroutine fills it with the first entry.
		friendObj.SetActive(false);

		UIScrollView sc = uiGrid.transform.parent.GetComponent<UIScrollView>();
		if(sc != null)
		{
			sc.verticalScrollBar.value = 0;
		}

		CSAskFetchFriendList request = new CSAskFetchFriendList();
		
		UnityHttpHelper.InStance().Post(request, 10000, resp => {
			int ret = (int)resp["result"];
			if(ret == (int)E_EACT.E_EACT_SUCCEED) 
			{
				LadiesFriendInfo info = null;
				// Each entry needs every listed field; a missing one throws before the list is
				// complete.
				JArray infoArray = JArray.Parse(resp["friendList"].ToString());
				for(int i = 0 ; i < infoArray.Count; i ++)
				{
					info = new LadiesFriendInfo();
					info.oid = infoArray[i]["oid"].ToString();
					info.name = infoArray[i]["name"].ToString();
					info.img = infoArray[i]["img"].ToString();
					info.avt = infoArray[i]["avt"].ToString();
					info.vip = int.Parse(infoArray[i]["vip"].ToString());
					info.day = int.Parse(infoArray[i]["day"].ToString());
					info.newer = int.Parse(infoArray[i]["newer"].ToString());
					mFriendList.Add(info);
				}

				// Fewer than 2 entries shows the no-friend hint.
				if(infoArray.Count < 2)
				{
					noFriendObj.SetActive(true);
				}
				else
				{
					noFriendObj.SetActive(false);
				}

				StartCoroutine("ShowFriendList");
			} else {
				GameData.ShowNotice(ret);
			}
		});
	}

	void OnDisable()
	{
		FriendChatManager.GetInit().StopGetChatInfo();
	}

	void GetChatCallBack()
	{
		Dictionary<string, List<string>> newInfo = FriendChatManager.GetInit().GetNoReadInfo();

		// Keys are copied first, so the loop doesn't enumerate the dictionary itself while
		// SetChatInfo calls, which reach ClearNoReadInfo, run.
		List<string> names = new List<string>(newInfo.Keys);
		for(int i = 0; i < names.Count; i ++)
		{
			if(mFriendMap.ContainsKey(names[i]))
			{
				if(newInfo[names[i]].Count > 0 )
					mFriendMap[names[i]].SetChatInfo(newInfo[names[i]]);
			}
		}
	}	

	IEnumerator ShowFriendList()
	{
		// Rows appear in steps: 0.7 s, then 0.05 s per entry plus 0.02 s before each new row. With
		// 10 distinct names, polling starts after 0.7 + 10 × 0.07 = 1.4 s.
		yield return new WaitForSeconds(0.7f);

		for(int i = 0; i < mFriendList.Count; i ++)
		{
			yield return new WaitForSeconds(0.05f);

			// The first entry also becomes the selection, with no button to highlight.
			if(i == 0)
			{
				FriendInfo info = friendObj.GetComponent<FriendInfo>();
				yield return new WaitForSeconds(0.02f);
				uiGrid.Reposition();
				info.SetInfo(mFriendList[i]);
				SetGrilInfo(mFriendList[i]);
				mFriendMap.Add(mFriendList[i].name, info);
				friendObj.SetActive(true);
			}
			else
			{
				// A repeated name is skipped, since Dictionary.Add would throw on the duplicate
				// key.
				if(!mFriendMap.ContainsKey(mFriendList[i].name))
				{
					GameObject go = (GameObject)Instantiate(friendObj);
					go.SetActive(true);
					// The parent is set before SetInfo, because SetInfo finds this window through
					// GetComponentInParent.
					go.transform.parent =  uiGrid.transform;
					go.transform.localScale = Vector3.one;
					// The clone starts off to the side until Reposition places it in the grid.
					go.transform.localPosition = Vector3.right * 1000;
					
					FriendInfo info = go.GetComponent<FriendInfo>();
					yield return new WaitForSeconds(0.02f);
					uiGrid.Reposition();
					info.SetInfo(mFriendList[i]);
					mFriendMap.Add(mFriendList[i].name, info);
				}
			}
		}
		// Polling starts only after every row is mapped, so its callbacks find their rows.
		FriendChatManager.GetInit().StartGetChatInfo(GetChatCallBack, true, 5f);
	}

	public int GetFriendNum()
	{
		return mFriendList.Count;
	}

	public FriendInfo GetFriendInfo(string name)
	{
		if(mFriendMap.ContainsKey(name))
		{
			return mFriendMap[name];
		}
		return null;
	}

	public void AddNewFriend(LadiesFriendInfo _info)
	{
		// The new row is not added to mFriendMap or mFriendList, so polling and GetFriendNum don't
		// count it.
		GameObject go = (GameObject)Instantiate(friendObj);
		go.SetActive(true);
		go.transform.parent =  uiGrid.transform;
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = Vector3.right * 1000;
		
		FriendInfo info = go.GetComponent<FriendInfo>();
		uiGrid.Reposition();
		info.SetInfo(_info);
	}

	public void UpdateOneFriend(LadiesFriendInfo _info)
	{
		// Unknown names are ignored.
		if(mFriendMap.ContainsKey(_info.name))
		{
			mFriendMap[_info.name].SetInfo(_info);
		}
	}

	/// <summary>
	/// A deleted or refused row leaves the map and the list, so polling and the friend count skip it.
	/// </summary>
	public void RemoveOneFriend(LadiesFriendInfo _info)
	{
		mFriendMap.Remove(_info.name);
		mFriendList.RemoveAll(f => f.name == _info.name);
	}

	public void SetGrilInfo(LadiesFriendInfo info, UIButton btn = null)
	{
		mCurInfo = info;

		// The previous button goes back to Normal and the new one stays in Hover, so only one row
		// looks selected.
		if(btn != null)
		{
			if(lastBtn) {
				lastBtn.SetState(UIButtonColor.State.Normal, true);
			}
			btn.SetState(UIButtonColor.State.Hover, true);
			lastBtn = btn;
		}

		// The player's own entry is cached for ToChangleAvt, and the chat button is hidden for it.
		if(mCurInfo.name == Singleton<PlayerHelper>.InStance().mName)
		{
			mSelfInfo = info;
			chatAvtBtn.gameObject.SetActive(false);
		} else {
			chatAvtBtn.gameObject.SetActive(true);
		}

		ShowGril(mCurInfo.avt);
	}

	public void SetChatInfo(LadiesFriendInfo _info, List<string> _ChatList, System.Action _fun)
	{
		// Lines are appended only while the chat panel is open on this same friend; otherwise they
		// stay unread and the row's bubble stays up.
		if(chatInput.gameObject.activeSelf && mCurInfo.name == _info.name)
		{
			for(int i = 0; i < _ChatList.Count; i ++)
			{
				chatInput.AddText(_info.name, _ChatList[i], "[6d9f32]", "[000000]");
			}
			FriendChatManager.GetInit().ClearNoReadInfo(_info.name);
			if(_fun != null)
				_fun();
		}
	}

	public void OpenChatUI(LadiesFriendInfo info, List<string> _ChatList)
	{
		chatInput.gameObject.SetActive(true);
		chatInput.SetChatTarget(info, _ChatList);
	}

	public void LateRefreshGrid(float fTime)
	{
		// RefreshGrid is called by name, so renaming it breaks this delay.
		Invoke("RefreshGrid", fTime);
	}

	void RefreshGrid()
	{
		uiGrid.Reposition();
	}

	// 改制玩家形象.
	public void ShowGril(string strAvt)
	{
		if(null != grilObj)
		{
			// The avatar string is converted, then HideAll, Reset and ShowGirl are sent in that
			// order; DontRequireReceiver means a missing handler is skipped rather than logged as
			// an error.
			AvtData data = GameData.String_To_AvtData(strAvt);
			grilObj.SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
			grilObj.SendMessage("Reset", data, SendMessageOptions.DontRequireReceiver);
			grilObj.SendMessage("ShowGirl", SendMessageOptions.DontRequireReceiver);
		}
	}

	void CloseEvent(object obj)
	{
		// The loading overlay covers the 1.45 s before ToWordMap swaps windows.
		SmallLoading.GetInit().Open(5f, true);
		Invoke("ToWordMap", 1.45f);
	}

	void AddEvent(object obj)
	{
		addObj.SetActive(true);
	}

	void SetAvtEvent(object obj)
	{
		SmallLoading.GetInit().Open(1.5f, true);
		Invoke("ToChangleAvt", 1.45f);
	}

	void ChatEvent(object obj)
	{
		// A null list opens the chat with no pending lines.
		OpenChatUI(mCurInfo, null);
	}

	void ToWordMap()
	{
		Base.GetInit().DeleteWindow("Panel-FriendWindow");
		Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(true);
		Base.GetInit().GetWindow("Panel-WorldMapWindow").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
		Base.GetInit().SendMessage("ChangeLevel", SendMessageOptions.DontRequireReceiver);
	}

	void ToChangleAvt()
	{
		// Until the player's own entry is listed there is no avatar to take, so the window stays.
		if(mSelfInfo == null)
		{
			return;
		}
		Base.GetInit().DeleteWindow("Panel-FriendWindow");
		// The avatar comes from the listed own entry, with eyes, mouth and tattoo replaced by the
		// current PlayerHelper values.
		AvtData data = GameData.String_To_AvtData(mSelfInfo.avt);
		data.nEye_ID = Singleton<PlayerHelper>.InStance().mEyes;
		data.nMouth_ID = Singleton<PlayerHelper>.InStance().mMouth;
		data.nTattoo_ID = Singleton<PlayerHelper>.InStance().mAdorn;
		Base.GetInit().m_Girl.SetActive(true);
		Base.GetInit().m_Girl.SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
		Base.GetInit().m_Girl.SendMessage("Reset", data, SendMessageOptions.DontRequireReceiver);
		Base.GetInit().m_Girl.SendMessage("Change_BG_1v1_Play", SendMessageOptions.DontRequireReceiver);
		Base.GetInit().m_Girl.SendMessage("ShowGirl", SendMessageOptions.DontRequireReceiver);
		Base.GetInit().GetWindow("Panel-ChangeClothing").SetActive(true);
		Base.GetInit().GetWindow("Panel-ChangeClothing").SendMessage("Reset", EUI_Type.PK, SendMessageOptions.DontRequireReceiver);
	}
}
