/*
 * Shows a daily ranking list of players. On each enable it clears the list and posts a ranking
 * request; a successful reply is parsed into TaxisData entries and passed to SetData. Start builds
 * a fixed pool of 51 row objects once: the prefab itself plus 50 clones. RefreshElement maps mData
 * onto that pool by position, and SetData dresses the shared girl model in the top entry's avatar,
 * shows the player's own rank and opens a confirm window when the list is empty. Rows call back
 * into SelectOne to switch the model to another entry, and the static mType decides both which
 * request OnEnable sends and which window ToExit reopens.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using UnityEngine;

public class DayTaxisWindow : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every instance and must be set before the window is enabled;
    /// OnEnable and ToExit both branch on it.
    /// </summary>
    public static EUI_Type mType = EUI_Type.Beauty;

    public GameObject mElementPrefab;

    public GameObject mScrollObj;

    public GameObject mGridObj;

    public UILabel mLabelTitle;

    public UILabel mLabelUserName;

    public GameObject mButtonClose;

    /// <summary>
    /// Row pool filled by CreateElement; index 0 is the prefab itself, so the list holds 51 rows.
    /// </summary>
    private List<GameObject> mElementList = new List<GameObject>();
	 
    private List<TaxisData> mData = new List<TaxisData>();

    /// <summary>
    /// Uid of the entry the model currently wears; SelectOne compares against it to skip repeat
    /// clicks.
    /// </summary>
    private string mLastUserGuid = string.Empty;

	// own data rank
	private int  mOwn = 0;

    /// <summary>
    /// Panel around mLabelAinTaxis; hidden on enable and shown by SetData only when the list has
    /// entries.
    /// </summary>
    public GameObject mAinTaxis;

    public UILabel mLabelAinTaxis;

    private void Start()
    {
        UIEventListener.Get(mButtonClose).onClick = Close;

        mLabelTitle.text = Singleton<LanguageHelper>.InStance().FindLanguage(50471);

        CreateElement();
        // Unity runs Start after the first OnEnable, so the rows don't exist when OnEnable first
        // refreshes; this call applies whatever mData holds by then.
        RefreshElement();
    }

#region 初始化生成滑动列表
     
    private void CreateElement()
    {
        int NUM = 50;
        // Adding the prefab first makes it row 1, so the clones are named 0 to 49 but get ranks 2
        // to 51.
        mElementList.Add(mElementPrefab);
        for (int i = 0; i < NUM; i ++)
        {
            GameObject obj = (GameObject)Instantiate(mElementPrefab);
            obj.name = i.ToString();
            obj.transform.parent = mGridObj.transform;
            obj.transform.localScale = new Vector3(1f, 1f, 1f);
            mElementList.Add(obj);
        }
        // Grid layout and scroll reset are triggered by message; RequireReceiver logs an error if
        // no component on the target handles it.
        mGridObj.SendMessage("Reposition", SendMessageOptions.RequireReceiver);
        mScrollObj.SendMessage("ResetPosition", SendMessageOptions.RequireReceiver);

        for (int i = 0; i < mElementList.Count; i ++)
        {
            // SetIndex(i + 1) gives 1-based ranks, so i = 0, the prefab, is rank 1 and the first
            // three rows get their special signs.
            mElementList[i].GetComponent<DayTaxis_Element>().SetIndex(i + 1);
        }
    }

#endregion

#region 查询数据
    private void DayTaxis_Beauty()
    {
        CSAskBeautyTodayRanking req = new CSAskBeautyTodayRanking();
        // The handler builds a fresh list instead of writing to mData, so rows keep their cleared
        // state until SetData swaps it in.
        UnityHttpHelper.InStance().Post(req, 10000, (resp) => {
            int nRet = (int)resp["result"];
            if (nRet == (int)NoticeType.Notice_Success)
            {
                List<TaxisData> data = new List<TaxisData>();

                // Each ranking element must carry uid, name, avt and score; int.Parse throws if
                // score is not an integer string.
                JArray beauty = JArray.Parse(resp["ranking"].ToString());
                for (int i = 0; i < beauty.Count; i ++)
                {
                    TaxisData dayTaxisData = new TaxisData();
                    dayTaxisData.strUid = (string)beauty[i]["uid"];
                    dayTaxisData.strName = (string)beauty[i]["name"];
                    dayTaxisData.avtData = GameData.String_To_AvtData((string)beauty[i]["avt"]);
                    dayTaxisData.nScore = int.Parse(beauty[i]["score"].ToString());
                    data.Add(dayTaxisData);
                }

				// own rank
				mOwn = int.Parse(resp["own"].ToString());


                // own has just been read into mOwn, but SetData's OwnTest overwrites it with a
                // 1-based position when the local player's uid appears in the list.
                SetData(data);
            }
            else
            {
                // Any non-success result code goes to the shared notice display and the list stays
                // empty.
                GameData.ShowNotice(nRet);
            }
        });
    }
#endregion

    private void OnEnable()
    {
        // Clearing first means a reopened window shows no stale rows while the reply is pending.
        mData.Clear();

        RefreshElement();
        mLabelUserName.text = string.Empty;
        mAinTaxis.SetActive(false);

        // Only Beauty sends a request; Display leaves the list empty and SetData never runs.
        if (mType == EUI_Type.Beauty)
        {
            DayTaxis_Beauty();
        }
        else if (mType == EUI_Type.Display)
        { 
        }
    }

    /// <summary>
    /// Row i shows mData[i]: with 3 entries rows 0 to 2 are shown and filled, rows 3 to 50 are
    /// hidden; entries past the 51st have no row.
    /// </summary>
    private void RefreshElement()
    {
        for (int i = 0; i < mElementList.Count; i ++)
        {
            if (i >= mData.Count)
            {
                mElementList[i].SetActive(false);
            }
            else
            {
                mElementList[i].SetActive(true);
                mElementList[i].GetComponent<DayTaxis_Element>().SetData(mData[i]);
            }
        }
    }
     
    private void SetData(List<TaxisData> data)
    {
        mData = data;
		// OwnTest must run before the rank label below is written so mOwn holds the local player's
		// position when found.
		OwnTest ();
        RefreshElement();

        if (mData.Count > 0)
        {
            // Existing attire is removed first, then Reset receives the top entry's avatar data
            // and ShowGirl displays the model.
            Base.GetInit().m_Girl.GetComponent<ClothingManager>().DeleteAttire(true);
            Base.GetInit().m_Girl.SendMessage("Reset", mData[0].avtData, SendMessageOptions.RequireReceiver);
            Base.GetInit().m_Girl.SendMessage("ShowGirl", SendMessageOptions.RequireReceiver);

            mLabelUserName.text = mData[0].strName;
            // Recording the shown uid makes a later click on the first row a no-op in SelectOne.
            mLastUserGuid = mData[0].strUid;

            mAinTaxis.SetActive(true);
			// An mOwn of 0 means no rank and shows a fixed message; otherwise, e.g. mOwn 4 gives
			// No.4.
			if (mOwn == 0)
			{
				mLabelAinTaxis.text = "您暂未被评分";
			}
			else
			{
				mLabelAinTaxis.text = string.Format("No.{0}", mOwn);
			}
            RefreshSelectSign(mData[0].strUid);
        }
        if(mData.Count == 0)
        {
            // info carries this GameObject and the method name ToExit along with the message for
            // the confirm window.
            ConfirmInfo info = new ConfirmInfo();
            info.srcObj = gameObject;
            info.strText = "尚未有人参赛";
            info.strFunction = "ToExit";
            Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-ConfirmWindow").GetComponent<ConfirmWindow>().Open(info);
        }
        
    }

    /// <summary>
    /// Called by a row's click. Re-selecting the shown entry returns early; otherwise attire and
    /// loaded clothing asset bundles are cleared before the model is dressed in the new avatar and
    /// the selection sign moves.
    /// </summary>
    public void SelectOne(TaxisData data)
    {
        if (string.Compare(mLastUserGuid, data.strUid) == 0)
        {
            return;
        }
        mLastUserGuid = data.strUid;

        mLabelUserName.text = data.strName;

        Base.GetInit().m_Girl.GetComponent<ClothingManager>().DeleteAttire(true);
        ClothingResManager.GetInit().ClearAllAssetBundle(true);
        Base.GetInit().m_Girl.SendMessage("Reset", data.avtData, SendMessageOptions.RequireReceiver);
        Base.GetInit().m_Girl.SendMessage("ShowGirl", SendMessageOptions.RequireReceiver);

        RefreshSelectSign(data.strUid);
    }


    /// <summary>
    /// Each row compares uid with its own entry's uid, so only matching rows show the sign.
    /// </summary>
    private void RefreshSelectSign(string uid)
    {
        for (int i = 0; i < mElementList.Count; i ++)
        {
            mElementList[i].GetComponent<DayTaxis_Element>().RefreshSelectSign(uid);
        }
    }

    private void Close(GameObject go)
    {
        ToExit();
    }

    /// <summary>
    /// Reopens the window mType points back to, hides and deactivates the model, drops clothing
    /// asset bundles, then deletes this window.
    /// </summary>
    private void ToExit()
    {
        switch (mType)
        { 
            case EUI_Type.Beauty:
                Base.GetInit().GetWindow("Panel-Attire-Beauty").SetActive(true);
                break;
        }

        Base.GetInit().m_Girl.SendMessage("HideAll", SendMessageOptions.RequireReceiver);
        Base.GetInit().m_Girl.SetActive(false);
        ClothingResManager.GetInit().ClearAllAssetBundle(true);
        Base.GetInit().DeleteWindow("Panel-DayTaxisWindow");
    }

	/// <summary>
	/// Linear search for the local player's uid; the first match sets mOwn to its 1-based position,
	/// e.g. index 2 gives 3, and no match leaves the reply's own value in place.
	/// </summary>
	private void OwnTest()
	{
		for (int i = 0; i < mData.Count; i ++)
		{
			if (string.Compare(Singleton<PlayerHelper>.InStance().mUID, mData[i].strUid) == 0)
			{
				mOwn = i + 1;
				break;
			}
		}
	}

}
