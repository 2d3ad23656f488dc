/*
 * Runs the beauty-contest window. Each time the window is enabled it fetches the current theme and
 * end time from the server, unless a cached end time is still in the future, and it refreshes a
 * countdown label once per second. The theme and end time are static, so they survive closing and
 * reopening the window and are shared by every instance. The join, mark and ranking buttons each
 * show a loading indicator. Then, 1.45 seconds later through Invoke, they hide this window, reset
 * the shared avatar views to an empty outfit and open their target panel. Join and mark are
 * refused with a notice once the end time has passed.
 */
using System;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class AttireBeautyWindow : MonoBehaviour
{
    public UILabel mLabelTheme;
    public UILabel mLabelCountDown;
    public GameObject mButtonClose;
    public GameObject mButtonJoin;
    public GameObject mButtonMark;
    public GameObject mButtonTodayTaxis;
    public GameObject mButtonLastWeekTaxis;

    /// <summary>
    /// Cleared only when a new theme request starts, so a stale theme stays cached until the end
    /// time passes.
    /// </summary>
    public static string mBeautyTheme = string.Empty;
    /// <summary>
    /// The MinValue default makes the first RequestTheme treat the contest as ended and ask the
    /// server. On success this becomes local now plus the server's remaining seconds minus 5.
    /// </summary>
    public static DateTime mEndTime = DateTime.MinValue;

    void Start()
    {
        // The click handlers are wired once in Start; their GameObject parameter fits the delegate
        // and is not read.
        UIEventListener.Get(mButtonClose).onClick = Close;
        UIEventListener.Get(mButtonJoin).onClick = Join;
        UIEventListener.Get(mButtonMark).onClick = Mark;
        UIEventListener.Get(mButtonTodayTaxis).onClick = OpenTodayTaxis;
        UIEventListener.Get(mButtonLastWeekTaxis).onClick = OpenLastWeekTaxis;
    }

    void OnEnable()
    {
        // Runs on every enable, so reopening the window re-checks the cached end time.
        RequestTheme();

        // The first tick is immediate (delay 0) and then repeats every second. The string must
        // match RefreshCountDown, and OnDisable cancels it by the same name so the timer stops
        // while the window is hidden.
        InvokeRepeating("RefreshCountDown", 0, 1);
    }

    void OnDisable()
    {
        CancelInvoke("RefreshCountDown");
    }

    void RefreshCountDown()
    {
        string color_start = "[FFFFFF]";
        string color_value = "[87CB46]";
        string color_end = "[-]";

        // Remaining whole seconds, truncated toward zero; negative values are clamped to 0 below.
        int leftSecond = (int)mEndTime.Subtract( DateTime.Now ).TotalSeconds;
        if( leftSecond < 0 )
        {
            leftSecond = 0;
        }
        string strText = string.Empty;
        strText += color_start;
        strText += "本主题剩余时间：";
        strText += color_end;

        // Only the largest unit is shown and the value is floored. 90000 s gives 1 day, 7200 s
        // gives 2 hours and 3599 s gives 59 minutes. Exactly 86400 s takes the hour branch and
        // shows 24 hours, and anything under 60 s shows 0 minutes.
        if( leftSecond > 86400 )
        {
            strText += color_value;
            strText += (leftSecond / 86400).ToString();
            strText += color_end;
            strText += color_start;
            strText += "天";
            strText += color_end;
        }
        else if( leftSecond > 3600 )
        {
            strText += color_value;
            strText += (leftSecond / 3600).ToString();
            strText += color_end;
            strText += color_start;
            strText += "小时";
            strText += color_end;
        }
        else
        {
            strText += color_value;
            strText += (leftSecond / 60).ToString();
            strText += color_end;
            strText += color_start;
            strText += "分钟";
            strText += color_end;
        }
        // Once the end time has passed, the whole text built above is replaced by the
        // contest-ended message.
        if( DateTime.Compare( mEndTime, DateTime.Now ) < 0 )
        {
            strText = string.Empty;
            strText += color_start;
            strText += "本次评选赛已结束";
            strText += color_end;
        }
        mLabelCountDown.text = strText;
    }

    void RequestTheme()
    {
        // Asks the server only when the cached end time is in the past; otherwise the cached theme
        // is shown with no request.
        if( DateTime.Compare( mEndTime, DateTime.Now ) < 0 )
        {
            // Cleared before sending, so no old theme shows while the reply is pending or after it
            // fails.
            mBeautyTheme = string.Empty;
            mLabelTheme.text = string.Empty;
            #region Packet

            CSAskBeautyTheme package = new CSAskBeautyTheme();

            UnityHttpHelper.InStance().Post(package, 10000, delegate(JObject resp) {
                int nResult = (int)resp["result"];
                if( nResult == (int)E_EACT.E_EACT_SUCCEED )
                {
                    string theme = (string)resp["theme"];
                    // ts is taken as seconds remaining and shortened by 5. For example, ts 3600
                    // sets the end time 3595 seconds from now.
                    int sec = int.Parse(resp["ts"].ToString());
                    sec -= 5;
                    mBeautyTheme = theme;
                    mEndTime = DateTime.Now.AddSeconds( sec );
                    mLabelTheme.text = mBeautyTheme;
                }
                else
                {
                    // Any other result code goes to the shared notice display. The end time stays
                    // in the past, so the next enable asks again.
                    GameData.ShowNotice(nResult);
                }
            });

            #endregion Packet
        }
        else
        {
            mLabelTheme.text = mBeautyTheme;
        }
    }

    void Mark(GameObject go)
    {
        if( DateTime.Compare( mEndTime, DateTime.Now ) < 0 )
        {
            Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", "本次评选赛已结束", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            // The loading indicator opens for 5 seconds, and the panel switch runs 1.45 seconds
            // later. The Invoke string must match ToMarkWindow.
            SmallLoading.GetInit().Open(5.0f, true);

            Invoke("ToMarkWindow", 1.45f);
        }
    }

    void ToMarkWindow()
    {
        Base.GetInit().GetWindow("Panel-Attire-Beauty").SetActive(false);

        #region Hide Try_On

        // An avatar with every ID zero is the Reset payload for both preview panels after HideAll,
        // so they start with no outfit.
        AvtData avt = new AvtData();
        avt.nHair_ID = 0;
        avt.nCoat_ID = 0;
        avt.nUpDress_ID = 0;
        avt.nDownDress_ID = 0;
        avt.nOnePieceDress_ID = 0;
        avt.nStocking_ID = 0;
        avt.nShoes_ID = 0;
        avt.nDeck_Head_ID = 0;
        avt.nDeck_Ear_ID = 0;
        avt.nDeck_Neck_ID = 0;
        avt.nDeck_Hand_ID = 0;
        avt.nDeck_Middle_ID = 0;
        avt.nDeck_Leg_ID = 0;
        avt.nDeck_Other_ID = 0;
        avt.nDeck_Bag_ID = 0;
        avt.nEye_ID = 0;
        avt.nMouth_ID = 0;
        avt.nTattoo_ID = 0;

        Base.GetInit().GetWindow("Panel-PK-BG-Ain").SetActive(true);
        Base.GetInit().GetWindow("Panel-PK-BG-Ain").GetComponent<ClothingManager>().HideAll();
        Base.GetInit().GetWindow("Panel-PK-BG-Ain").SendMessage("Reset", avt, SendMessageOptions.DontRequireReceiver);
        // Only the first preview panel gets the result-background switch; both panels hide their
        // figure and get an empty name.
        Base.GetInit().GetWindow("Panel-PK-BG-Ain").SendMessage("Change_BG_1v1_Result", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-PK-BG-Ain").SendMessage("HideGirl", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-PK-BG-Ain").SendMessage("SetName", string.Empty);

        Base.GetInit().GetWindow("Panel-PK-BG-Other").SetActive(true);
        Base.GetInit().GetWindow("Panel-PK-BG-Other").GetComponent<ClothingManager>().HideAll();
        Base.GetInit().GetWindow("Panel-PK-BG-Other").SendMessage("Reset", avt, SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-PK-BG-Other").SendMessage("HideGirl", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-PK-BG-Other").SendMessage("SetName", string.Empty);

        #endregion Hide Try_On

        Base.GetInit().GetWindow("Panel-Attire-Mark").SetActive(true);
    }

    void Join(GameObject go)
    {
        if( DateTime.Compare( mEndTime, DateTime.Now ) < 0 )
        {
            Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", "本次评选赛已结束", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            SmallLoading.GetInit().Open(5.0f, true);

            Invoke("ToJoin", 1.45f);
        }
    }

    void ToJoin()
    {
        Base.GetInit().GetWindow("Panel-Attire-Beauty").SetActive(false);

        // The Beauty type is sent through Reset to tell the clothing panel which mode to open in.
        EUI_Type type = EUI_Type.Beauty;
        Base.GetInit().GetWindow("Panel-ChangeClothing").SetActive(true);
        Base.GetInit().GetWindow("Panel-ChangeClothing").SendMessage("Reset", type, SendMessageOptions.DontRequireReceiver);

        AvtData avt = new AvtData();
        avt.nHair_ID = 0;
        avt.nCoat_ID = 0;
        avt.nUpDress_ID = 0;
        avt.nDownDress_ID = 0;
        avt.nOnePieceDress_ID = 0;
        avt.nStocking_ID = 0;
        avt.nShoes_ID = 0;
        avt.nDeck_Head_ID = 0;
        avt.nDeck_Ear_ID = 0;
        avt.nDeck_Neck_ID = 0;
        avt.nDeck_Hand_ID = 0;
        avt.nDeck_Middle_ID = 0;
        avt.nDeck_Leg_ID = 0;
        avt.nDeck_Other_ID = 0;
        avt.nDeck_Bag_ID = 0;
        // Unlike the preview resets, the shared figure keeps the player's own eyes, mouth and
        // adornment while every clothing ID is zero, and is then shown.
        avt.nEye_ID = PlayerHelper.InStance().mEyes;
        avt.nMouth_ID = PlayerHelper.InStance().mMouth;
        avt.nTattoo_ID = PlayerHelper.InStance().mAdorn;
        Base.GetInit().m_Girl.SetActive(true);
        Base.GetInit().m_Girl.SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().m_Girl.SendMessage("Reset", avt, SendMessageOptions.DontRequireReceiver);
        Base.GetInit().m_Girl.SendMessage("Change_BG_1v1_Play", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().m_Girl.SendMessage("ShowGirl", SendMessageOptions.DontRequireReceiver);
    }

    void Close(GameObject go)
    {
        // Removes this window through DeleteWindow instead of deactivating it, then reactivates
        // the match entry panel.
        Base.GetInit().DeleteWindow("Panel-Attire-Beauty");
        Base.GetInit().GetWindow("Panel-MatchEntryWindow").SetActive(true);
    }

    void OpenTodayTaxis(GameObject go)
    {
        // The ranking buttons skip the end-time check, so they stay usable after the contest ends.
        SmallLoading.GetInit().Open(5.0f, true);

        Invoke("ToDayTaxis", 1.45f);
    }

    void ToDayTaxis()
    {
        Base.GetInit().GetWindow("Panel-Attire-Beauty").SetActive(false);

        #region Hide Try_On

        AvtData avt = new AvtData();
        avt.nHair_ID = 0;
        avt.nCoat_ID = 0;
        avt.nUpDress_ID = 0;
        avt.nDownDress_ID = 0;
        avt.nOnePieceDress_ID = 0;
        avt.nStocking_ID = 0;
        avt.nShoes_ID = 0;
        avt.nDeck_Head_ID = 0;
        avt.nDeck_Ear_ID = 0;
        avt.nDeck_Neck_ID = 0;
        avt.nDeck_Hand_ID = 0;
        avt.nDeck_Middle_ID = 0;
        avt.nDeck_Leg_ID = 0;
        avt.nDeck_Other_ID = 0;
        avt.nDeck_Bag_ID = 0;
        avt.nEye_ID = 0;
        avt.nMouth_ID = 0;
        avt.nTattoo_ID = 0;
        // Same reset as in ToJoin, but with zero face IDs and the figure hidden afterwards.
        Base.GetInit().m_Girl.SetActive(true);
        Base.GetInit().m_Girl.SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().m_Girl.SendMessage("Reset", avt, SendMessageOptions.DontRequireReceiver);
        Base.GetInit().m_Girl.SendMessage("Change_BG_1v1_Play", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().m_Girl.SendMessage("HideGirl", SendMessageOptions.DontRequireReceiver);

        #endregion Hide Try_On

        Base.GetInit().GetWindow("Panel-DayTaxisWindow").SetActive(true);
    }

    void OpenLastWeekTaxis(GameObject go)
    {
        SmallLoading.GetInit().Open(5.0f, true);

        Invoke("ToWeekTaxis", 1.45f);
    }

    void ToWeekTaxis()
    {
        Base.GetInit().GetWindow("Panel-Attire-Beauty").SetActive(false);

        #region Hide Try_On

        AvtData avt = new AvtData();
        avt.nHair_ID = 0;
        avt.nCoat_ID = 0;
        avt.nUpDress_ID = 0;
        avt.nDownDress_ID = 0;
        avt.nOnePieceDress_ID = 0;
        avt.nStocking_ID = 0;
        avt.nShoes_ID = 0;
        avt.nDeck_Head_ID = 0;
        avt.nDeck_Ear_ID = 0;
        avt.nDeck_Neck_ID = 0;
        avt.nDeck_Hand_ID = 0;
        avt.nDeck_Middle_ID = 0;
        avt.nDeck_Leg_ID = 0;
        avt.nDeck_Other_ID = 0;
        avt.nDeck_Bag_ID = 0;
        avt.nEye_ID = 0;
        avt.nMouth_ID = 0;
        avt.nTattoo_ID = 0;
        // Same reset as in ToDayTaxis; only the panel opened afterwards differs.
        Base.GetInit().m_Girl.SetActive(true);
        Base.GetInit().m_Girl.SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().m_Girl.SendMessage("Reset", avt, SendMessageOptions.DontRequireReceiver);
        Base.GetInit().m_Girl.SendMessage("Change_BG_1v1_Play", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().m_Girl.SendMessage("HideGirl", SendMessageOptions.DontRequireReceiver);

        #endregion Hide Try_On

        Base.GetInit().GetWindow("Panel-WeekTaxisWindow").SetActive(true);
    }
}
