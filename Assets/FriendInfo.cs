/*
 * Drives one row of the friend list: SetInfo fills the labels, turns the seconds in info.day into
 * a last-login text and, through GetComponentInParent, finds the FriendWindow every other method
 * calls into, so SetInfo must run first. Rows with an AddBtn offer adding a friend, while rows
 * without it show a chat bubble and a new-request marker. A click selects the row in the window,
 * opens any unread chat, and for a new request asks to accept or refuse. Each server action posts
 * through UnityHttpHelper and, on success, updates or removes the row through the window.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class FriendInfo : MonoBehaviour {
	public UILabel nameLab;
	public UILabel vipLab;
	public UILabel stateLab;
	public UIButton Btn;
	public UIButton AddBtn;
	public UITexture tanhaoPic;
	public GameObject qipao;

	public LadiesFriendInfo curInfo;

	private bool isNewer;

	private FriendWindow friendWindow;

	private bool haveChat;
	private List<string> mChatList = new List<string>(); 

	public void SetInfo(LadiesFriendInfo info)
	{
		curInfo = info;

		nameLab.text = curInfo.name;
		vipLab.text = "VIP" + curInfo.vip;
		vipLab.enabled = false;

		friendWindow = gameObject.GetComponentInParent<FriendWindow>();

		// info.day is seconds and is reduced to the largest whole unit: 200000 gives 2 days; 7200
		// gives 0 days and 2 hours; 30 gives 0 minutes, which still reads as within 1 minute.
		int day = info.day / (60 * 60 * 24);

		if(day <= 0) 
		{
			int hour = info.day / (60 * 60);

			if(hour <= 0)
			{
				int minate = info.day / 60;

				if(minate <= 0) {
					stateLab.text = "1分内登陆过";
				} else {
					stateLab.text = minate + "分内登陆过";
				}
			} else {
				stateLab.text = hour + "小时前登陆过";
			}
		}
		else
		{
			stateLab.text = day + "天前登陆过";
		}

		// Rows without an AddBtn take the else branch below as friend rows.
		Btn.SetClickEvent(BtnEvent, string.Empty);
		if(AddBtn != null)
		{
			Debug.Log(info.name + "   " + info.newer);
			AddBtn.SetClickEvent(AddFriendEvent, string.Empty);
			// A name already in the window's map is an existing friend or the player's own entry,
			// so the button is disabled and relabelled instead of offering an add.
			if(friendWindow.GetFriendInfo(curInfo.name) != null)
			{
				UILabel label = AddBtn.GetComponentInChildren<UILabel>();
				if(curInfo.name == Singleton<PlayerHelper>.InStance().mName)
				{
					if(label)
					{
						label.text = "自己";
					}
				}
				else
				{
					if(label)
					{
						label.text = "已添加";
					}
				}
				AddBtn.isEnabled = false;
			}
			else
			{
				UILabel label = AddBtn.GetComponentInChildren<UILabel>();
				if(label)
				{
					label.text = "加为好友";
				}
				AddBtn.isEnabled = true;
				AddBtn.defaultColor = Color.white;
			}
		} else {
			// The bubble stays hidden until SetChatInfo brings unread lines; newer == 1 shows the
			// marker and makes BtnEvent ask to accept the request.
			qipao.SetActive(false);
			if(curInfo.newer == 1)
			{
				tanhaoPic.enabled = true;
				isNewer = true;
			} else {
				tanhaoPic.enabled = false;
				isNewer = false;
			}
		}
	}

	public void SetChatInfo(List<string> _ChatList)
	{
		// The list is kept so a later click can open the chat with it; ClearPicState is handed to
		// the window, which calls it only once the lines are shown.
		mChatList = _ChatList;
		haveChat = true;
		qipao.SetActive(true);

		friendWindow.SetChatInfo(curInfo,_ChatList, ClearPicState);
	}

	void ClearPicState()
	{
		haveChat = false;
		qipao.SetActive(false);
	}

	private void BtnEvent(object obj)
	{
		// Selection runs first so the window's current friend is this row before OpenChatUI and
		// the prompt below use it.
		friendWindow.SetGrilInfo(curInfo, Btn);

		if(haveChat)
		{
			friendWindow.OpenChatUI(curInfo, mChatList);
			ClearPicState();
		}

		if(isNewer)
		{
			CueWindow.GetInit().Open("你要与<<"+curInfo.name+">>义结金兰吗？", E_CueType.TwoButton, AddFriend, RefuseFriend, "确定","取消",null);
		}
	}

	void AddFriend()
	{
		CSAskAgreeNewFriend request = new CSAskAgreeNewFriend();
		request.uid = curInfo.oid;
		
		// On success the response is rebuilt into a fresh info and UpdateOneFriend re-runs SetInfo
		// on the row mapped to that name.
		UnityHttpHelper.InStance().Post(request, 10000, resp => {
			int ret = (int)resp["result"];
			if(ret == (int)E_EACT.E_EACT_SUCCEED) 
			{
				LadiesFriendInfo info = new LadiesFriendInfo();
				info.oid = resp["info"]["oid"].ToString();
				info.name = resp["info"]["name"].ToString();
				info.img = resp["info"]["img"].ToString();
				info.avt = resp["info"]["avt"].ToString();
				info.vip = int.Parse(resp["info"]["vip"].ToString());
				info.day = int.Parse(resp["info"]["day"].ToString());
				info.newer = int.Parse(resp["info"]["newer"].ToString());
				
				friendWindow.UpdateOneFriend(info);
				CueWindow.GetInit().Open("你和<<"+info.name+">>成为好朋友", E_CueType.OneButton, null, null, "确定","取消",null);
			} else {
				GameData.ShowNotice(ret);
			}
		});
	}

	void RefuseFriend()
	{
		CSAskRefuseFriend request = new CSAskRefuseFriend();
		request.uid = curInfo.oid;

		UnityHttpHelper.InStance().Post(request, 10000, resp => {
			int ret = (int)resp["result"];
			if(ret == (int)E_EACT.E_EACT_SUCCEED) 
			{
				// Destroy takes effect at the end of the frame, so the grid is repositioned 0.5 s
				// later, once the row is gone.
				Destroy(gameObject);
				friendWindow.RemoveOneFriend(curInfo);
				friendWindow.LateRefreshGrid(0.5f);
				Debug.Log("发送添拒绝加好友协议成功!");
			} else {
				GameData.ShowNotice(ret);
			}
		});
	}

	/// <summary>
	/// Called only by name, for instance through SendMessageUpwards from LongPressButtonEvent.
	/// </summary>
	void OpenDeleteUI()
	{
		if(Singleton<PlayerHelper>.InStance().mName == curInfo.name)
		{
			CueWindow.GetInit().Open("不能删除自己哦~", E_CueType.OneButton, null, null, "确定","取消",null);
		}
		else
		{
			CueWindow.GetInit().Open("你确定与<<"+curInfo.name+">>割席断交吗？", E_CueType.TwoButton, DeleteFriend, null, "确定","取消",null);
		}
	}

	void DeleteFriend()
	{
		CSAskDelFriend request = new CSAskDelFriend();
		request.uid = curInfo.oid;

		UnityHttpHelper.InStance().Post(request, 10000, resp => {
			int ret = (int)resp["result"];
			if(ret == (int)E_EACT.E_EACT_SUCCEED) 
			{
				Destroy(gameObject);
				friendWindow.RemoveOneFriend(curInfo);
				friendWindow.LateRefreshGrid(0.5f);
			} else {
				GameData.ShowNotice(ret);
			}
		});
	}

	void AddFriendEvent(object obj)
	{
		if(Singleton<PlayerHelper>.InStance().mName == curInfo.name)
		{
			CueWindow.GetInit().Open("不能添加自己为好友哦~", E_CueType.OneButton, null, null, "确定","取消",null);
			return;
		}

		// The cap is 15 below VIP 3, then 5 more per level: VIP 3 allows 20, VIP 5 allows 30. It
		// is compared with the count of the window's list.
		int friendNum = 0;
		if(Singleton<PlayerHelper>.InStance().mVip < 3) {
			friendNum = 15;
		} else {
			friendNum = 15 + (Singleton<PlayerHelper>.InStance().mVip - 2) * 5;
		}

		if(friendWindow.GetFriendNum() >= friendNum)
		{
			CueWindow.GetInit().Open("您的好友达到了上线,增加VIP等级可增加更多的好友哦~", E_CueType.OneButton, null, null, "确定","取消",null);
			return;
		}

		CSAskAddFriend request = new CSAskAddFriend();
		request.uid = curInfo.oid;
		
		UnityHttpHelper.InStance().Post(request, 10000, resp => {
			int ret = (int)resp["result"];
			if(ret == (int)E_EACT.E_EACT_SUCCEED) 
			{
				Debug.Log("发送添加好友协议成功!");
				// Success only disables the button; no row is added or updated here.
				if(AddBtn != null)
				{
					AddBtn.isEnabled = false;
				}
			} else {
				GameData.ShowNotice(ret);
			}
		});
	}
}
