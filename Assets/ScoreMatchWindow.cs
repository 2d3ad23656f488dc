/*
 * Runs the head-to-head vote screen for the beauty contest. Each time the window is enabled it
 * clears the labels, hides the buttons and fetches two entrants from the server. It then loads
 * their outfits into two side panels one after another, and starts a one-second timer that counts
 * down vote recovery and refreshes the vote and prize labels. Voting or claiming posts to the
 * server, copies the returned counters into the same three fields the timer reads, and a
 * successful vote fetches a new pair. Closing deletes the side panels and returns to the beauty
 * window.
 */
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class ScoreMatchWindow : MonoBehaviour
{
	// -------------------------------
	// variables
	public UILabel mLabelTheme;
	public GameObject mButtonClose;
	public UILabel mLabelTitle;
	public UILabel mLabelVote;
	public UILabel mLabelCountDown;
	public UILabel mLabelProgress;
	public GameObject mButtonGetPrize;

	/// <summary>
	/// Votes currently available, between 0 and 10. It is set from the server and raised by the
	/// timer.
	/// </summary>
	private int mVoteNum;
	/// <summary>
	/// Votes already cast. At 20 or more the prize button's collider is enabled.
	/// </summary>
	private int mUseNum;
	/// <summary>
	/// Seconds until the next free vote. VoteResume lowers it by one each second.
	/// </summary>
	private int mResumeTime;
	
	public GameObject mButtonVote_0;
	public GameObject mButtonVote_1;
	
	public GameObject mVsEffect;

	private TaxisData mUser_0;
	private TaxisData mUser_1;
	// -------------------------------

	// -------------------------------
	// functions
	void Start()
	{
		mLabelTitle.text = LanguageHelper.InStance().FindLanguage(50642);
		mLabelTheme.text = AttireBeautyWindow.mBeautyTheme;

		UIEventListener.Get(mButtonClose).onClick = Close;
		UIEventListener.Get(mButtonGetPrize).onClick = GetPrize;

		UIEventListener.Get(mButtonVote_0).onClick = Mark_0;
		UIEventListener.Get(mButtonVote_1).onClick = Mark_1;
	}

	void Update()
	{

	}

	void OnEnable()
	{
		mLabelVote.text = string.Empty;
		mLabelCountDown.text = string.Empty;
		mLabelProgress.text = string.Empty;
		mButtonGetPrize.SetActive(false);
		mButtonVote_0.SetActive(false);
		mButtonVote_1.SetActive(false);

		mVsEffect.SetActive(false);

		// Each time the window is enabled it fetches a fresh pair, so reopening the window always
		// shows new entrants.
		GetGirlData();
	}

	void OnDisable()
	{
		// Stops the countdown while the window is hidden, because InvokeRepeating would otherwise
		// keep running.
		CancelInvoke("VoteResume");
	}

	void GetGirlData()
	{
		// delete
		Base.GetInit().GetWindow("Panel-PK-BG-Ain").GetComponent<ClothingManager>().HideGirl();
		Base.GetInit().GetWindow("Panel-PK-BG-Other").GetComponent<ClothingManager>().HideGirl();

		CSAskABeautyLady tmpReq = new CSAskABeautyLady();
		UnityHttpHelper.InStance().Post(tmpReq, (int)HTTP_PORT.PORT_TEST, delegate(JObject respctx) 
		{
			int ret = (int)respctx["result"];

			if (STATUSCODE.OK == (STATUSCODE)ret)
			{
				JArray tmpArray = JArray.Parse(respctx["usr"].ToString());
				// With fewer than two entrants there is nothing to compare. A confirm dialog is
				// shown, and its callback is ToExit, which leaves the screen.
				if (tmpArray.Count < 2)
				{
					ConfirmInfo tmpEmptyInfo = new ConfirmInfo();
					tmpEmptyInfo.srcObj = gameObject;
					tmpEmptyInfo.strText = "尚未有人参赛";
					tmpEmptyInfo.strFunction = "ToExit";

					Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
					Base.GetInit().GetWindow("Panel-ConfirmWindow").GetComponent<ConfirmWindow>().Open(tmpEmptyInfo);
					return;
				}
				// Only the first two array entries are used; any more are ignored.
				for (int i = 0; i < tmpArray.Count; ++i)
				{
					if (i == 0)
					{
						mUser_0.strUid = (string)tmpArray[i]["uid"];
						mUser_0.strName = (string)tmpArray[i]["name"];
						mUser_0.avtData = GameData.String_To_AvtData((string)tmpArray[i]["avt"]);
					}
					else if (i == 1)
					{
						mUser_1.strUid = (string)tmpArray[i]["uid"];
						mUser_1.strName = (string)tmpArray[i]["name"];
						mUser_1.avtData = GameData.String_To_AvtData((string)tmpArray[i]["avt"]);
					}
				}

				// 免费投票次数	int
				int tmpFree = (int)respctx["free"];
				// 已投票次数	int
				int tmpUse = (int)respctx["use"];
				// 恢复时间	    long
				int tmpTime = (int)respctx["ts"];

				mVoteNum = tmpFree;
				mUseNum = tmpUse;
				mResumeTime = tmpTime;

				// Cancelled first so that repeated fetches, such as after every vote, never leave
				// two countdown timers running at once.
				CancelInvoke("VoteResume");
				InvokeRepeating("VoteResume", 1.0f, 1.0f);

				SetGirl();
			}
			else if (STATUSCODE.NOT_ENROLL == (STATUSCODE)ret)
			{
				ConfirmInfo tmpConfirmInfo = new ConfirmInfo();
				tmpConfirmInfo.srcObj = gameObject;
				tmpConfirmInfo.strText = "尚未有人参赛";
				tmpConfirmInfo.strFunction = "ToExit";

				Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
				Base.GetInit().GetWindow("Panel-ConfirmWindow").GetComponent<ConfirmWindow>().Open(tmpConfirmInfo);
			}
			else
			{
				GameData.ShowNotice(ret);
			}

			return;
		});
	}

	void SetGirl()
	{
		// delete
		Base.GetInit().GetWindow("Panel-PK-BG-Ain").GetComponent<ClothingManager>().DeleteAttire(true);
		Base.GetInit().GetWindow("Panel-PK-BG-Other").GetComponent<ClothingManager>().DeleteAttire(true);
		
		// All outfits are removed and every cached asset bundle is cleared before the new pair is
		// loaded, with a loading window covering the work.
		ClothingResManager.GetInit().ClearAllAssetBundle(true);

		Base.GetInit().GetWindow("Panel-LoadingWindow").SetActive(true);
		Base.GetInit().GetWindow("Panel-LoadingWindow").GetComponent<LoadingWindow>().Reset(0);

		// The loads are staggered: the first entrant at 0 seconds, the second at 2 seconds, and
		// both are shown at 2.5 seconds. The second load and the final show assume the earlier
		// steps have finished by then.
		Invoke("DelayLoadUser_0", 0f);
		Invoke("DelayLoadUser_1", 2f);
		Invoke("DelayShowUser", 2.5f);
	}

	void DelayLoadUser_0()
	{
		Base.GetInit().GetWindow("Panel-PK-BG-Ain").SendMessage("Reset", mUser_0.avtData, SendMessageOptions.DontRequireReceiver);
		// SetName is sent without DontRequireReceiver, so the panel is expected to have a receiver
		// for it.
		Base.GetInit().GetWindow("Panel-PK-BG-Ain").SendMessage("SetName", mUser_0.strName);
	}

	void DelayLoadUser_1()
	{
		Base.GetInit().GetWindow("Panel-PK-BG-Other").SendMessage("Reset", mUser_1.avtData, SendMessageOptions.DontRequireReceiver);
		Base.GetInit().GetWindow("Panel-PK-BG-Other").SendMessage("SetName", mUser_1.strName);
	}

	void DelayShowUser()
	{
		Base.GetInit().GetWindow("Panel-PK-BG-Ain").GetComponent<ClothingManager>().ShowGirlNoAnimation();
		Base.GetInit().GetWindow("Panel-PK-BG-Other").GetComponent<ClothingManager>().ShowGirlNoAnimation();

		// Toggling the VS effect off and on restarts it each time a pair is shown.
		mVsEffect.SetActive(false);
		mVsEffect.SetActive(true);

		Base.GetInit().GetWindow("Panel-LoadingWindow").SetActive(false);
	}

	void VoteResume()
	{
		string tmpHead = "[FFFFFF]";
		string tmpValue = "[87CB46]";
		string tmpTail = "[-]";

		string tmpStr = string.Empty;

		// Called once a second. When the counter drops below 0, one vote is recovered (never more
		// than 10) and the wait restarts at 180 seconds.
		mResumeTime -= 1;
		
		if (mResumeTime < 0)
		{
			mVoteNum += 1;

			mVoteNum = Mathf.Clamp(mVoteNum, 0, 10);
			mResumeTime = 180;
		}

		tmpStr = string.Empty;
		tmpStr += tmpHead;
		tmpStr += "可投票次数：";
		tmpStr += tmpTail;
		tmpStr += tmpValue;
		tmpStr += string.Format("{0}/10", mVoteNum);
		tmpStr += tmpTail;
		mLabelVote.text = tmpStr;

		int tmpTime = mResumeTime;
		string tmpCountDown = string.Empty;
		// Formats as minutes, tens of seconds and units of seconds. For example, 125 gives "2" +
		// ":" + "0" + "5" = "2:05".
		tmpCountDown += (tmpTime / 60);
		tmpTime %= 60;
		tmpCountDown += ":";
		tmpCountDown += (tmpTime / 10);
		tmpTime %= 10;
		tmpCountDown += tmpTime;
		mLabelCountDown.text = tmpCountDown;

		// When votes are full, the countdown text is replaced by "Full".
		if (mVoteNum == 10)
		{
			mLabelCountDown.text = "Full";
		}

		// With no votes left, both vote buttons lose their colliders. Each button is then
		// deactivated and re-activated so its enable handlers run again.
		if (mVoteNum == 0)
		{
			mButtonVote_0.GetComponent<BoxCollider>().enabled = false;
			mButtonVote_1.GetComponent<BoxCollider>().enabled = false;
		}
		else
		{
			mButtonVote_0.GetComponent<BoxCollider>().enabled = true;
			mButtonVote_1.GetComponent<BoxCollider>().enabled = true;
		}
		mButtonVote_0.SetActive(false);
		mButtonVote_0.SetActive(true);
		mButtonVote_1.SetActive(false);
		mButtonVote_1.SetActive(true);

		tmpStr = string.Empty;
		tmpStr += tmpHead;
		tmpStr += "获取奖励：";
		tmpStr += tmpTail;
		tmpStr += tmpValue;
		tmpStr += string.Format("{0}/20", mUseNum);
		tmpStr += tmpTail;
		mLabelProgress.text = tmpStr;

		// The prize can only be claimed after 20 votes.
		if (mUseNum >= 20)
		{
			mButtonGetPrize.GetComponent<BoxCollider>().enabled = true;
		}
		else
		{
			mButtonGetPrize.GetComponent<BoxCollider>().enabled = false;
		}
		mButtonGetPrize.SetActive(false);
		mButtonGetPrize.SetActive(true);
	}

	void GetPrize(GameObject go)
	{
		// If the contest end time has already passed, only a notice is shown and no request is
		// sent.
		if (System.DateTime.Compare(AttireBeautyWindow.mEndTime, System.DateTime.Now) < 0)
		{
			Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
			Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", "本次评选赛已结束", SendMessageOptions.DontRequireReceiver);
			return;
		}

		CSAskRaterPrize tmpReq = new CSAskRaterPrize();
		UnityHttpHelper.InStance().Post(tmpReq, (int)HTTP_PORT.PORT_TEST, delegate(JObject resp) 
		{
			int ret = (int)resp["result"];
			if (STATUSCODE.OK == (STATUSCODE)ret)
			{
				int tmpMoney = (int)resp["money"];

				ItemDesc item = new ItemDesc();
				item.type = (int)EGameItemType.EITEM_TYPE_MONEY;
				item.FillParam(tmpMoney, 0);
				GameData.ShowItemGet(item);

				// success then sync gem and money
				int nMoney = int.Parse(resp["smoney"].ToString());
				PlayerHelper.InStance().SetMoney(nMoney);
				int nGem = int.Parse(resp["sgem"].ToString());
				PlayerHelper.InStance().SetGem(nGem);
				
				// The vote counter is reset locally; the next timer tick then shows 0/20 and
				// disables the prize button.
				mUseNum = 0;
			}
			else
			{
				GameData.ShowNotice(ret);
			}
			return;
		});
	}

	/// <summary>
	/// Vote for the left entrant. The contest end check and the no-votes check both stop the action
	/// before any request is sent.
	/// </summary>
	void Mark_0(GameObject go)
	{
		if (System.DateTime.Compare(AttireBeautyWindow.mEndTime, System.DateTime.Now) < 0)
		{
			Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
			Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", "本次评选赛已结束", SendMessageOptions.DontRequireReceiver);
			return;
		}

		if (mVoteNum <= 0)
		{
			Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
			Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", LanguageHelper.InStance().FindLanguage(50648), SendMessageOptions.DontRequireReceiver);
			return;
		}

		SendVoteMsgToServer(0);
	}

	/// <summary>
	/// Same checks as Mark_0, but for the right entrant.
	/// </summary>
	void Mark_1(GameObject go)
	{
		if (System.DateTime.Compare(AttireBeautyWindow.mEndTime, System.DateTime.Now) < 0)
		{
			Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
			Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", "本次评选赛已结束", SendMessageOptions.DontRequireReceiver);
			return;
		}

		if (mVoteNum <= 0)
		{
			Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
			Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", LanguageHelper.InStance().FindLanguage(50648), SendMessageOptions.DontRequireReceiver);
			return;
		}

		SendVoteMsgToServer(1); 
	}

	// if (nID == 0) or else (nID == 1)
	void SendVoteMsgToServer(int nID)
	{
		CSAskBeautyLadyEva tmpReq = new CSAskBeautyLadyEva();
		if (nID == 0)
		{
			tmpReq.oid = mUser_0.strUid;
		}
		else if (nID == 1)
		{
			tmpReq.oid = mUser_1.strUid;
		}
		else
		{
			return;
		}

		UnityHttpHelper.InStance().Post(tmpReq, (int)HTTP_PORT.PORT_TEST, delegate(JObject resp) 
		{
			int ret = (int)resp["result"];

			if (STATUSCODE.OK == (STATUSCODE)ret)
			{
				// 已投票次数	int
				int tmpUse = (int)resp["eva"];
				// 免费投票次数	int
				int tmpFree = (int)resp["free"];
				// 恢复时间		long
				int tmpTime = (int)resp["time"];

				// The server's counters replace the local ones, including the countdown that the
				// timer uses.
				mVoteNum = tmpFree;
				mUseNum = tmpUse;
				mResumeTime = tmpTime;

				string strDes = string.Empty;
				if (mVoteNum == 0)
				{
					strDes = "投票成功！投票次数已经用完，请等待下次投票时间……";
				}
				else
				{
					strDes = "投票成功！";
				}
				ConfirmInfo tmpConfirmInfo = new ConfirmInfo();
				tmpConfirmInfo.srcObj = gameObject;
				tmpConfirmInfo.strText = strDes;
				// Closing the success dialog calls GetGirlData, which fetches a new pair to vote
				// on.
				tmpConfirmInfo.strFunction = "GetGirlData";
				
				Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
				Base.GetInit().GetWindow("Panel-ConfirmWindow").GetComponent<ConfirmWindow>().Open(tmpConfirmInfo);
			}
			else
			{
				GameData.ShowNotice(ret);
			}

			return;
		});
	}

	void Close(GameObject go)
	{
		ToExit();
	}

	void ToExit()
	{
		// Both outfit panels are emptied before they are deleted, and the bundle cache is cleared,
		// before the mark window is removed and the beauty window is shown again.
		Base.GetInit().GetWindow("Panel-PK-BG-Ain").GetComponent<ClothingManager>().HideAll();
		Base.GetInit().DeleteWindow("Panel-PK-BG-Ain");
		Base.GetInit().GetWindow("Panel-PK-BG-Other").GetComponent<ClothingManager>().HideAll();
		Base.GetInit().DeleteWindow("Panel-PK-BG-Other");
		ClothingResManager.GetInit().ClearAllAssetBundle(true);

		Base.GetInit().DeleteWindow("Panel-Attire-Mark");

		Base.GetInit().GetWindow("Panel-Attire-Beauty").SetActive(true);
	}
	// -------------------------------
}
