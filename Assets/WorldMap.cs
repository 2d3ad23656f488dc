/*
 * Drives the world map screen. Each frame it polls the current mission point and, when it changes,
 * refreshes the map's unlock icon, progress label and mission title. Reset runs a chain of
 * prompts: daily and monthly attendance, the comment reward and the activity popup. The
 * message-center and prize-center requests append server entries to shared GameData lists and
 * raise their stored maximum indices, and the message reply then triggers the online-gift,
 * wardrobe-promotion and activity-popup steps. Many navigation methods share one pattern: open a
 * loading overlay, hide the world map, send DeleteLevel, then Invoke a matching To_ method 1.45
 * seconds later to show the target panel.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class WorldMap : MonoBehaviour
{

    public GameObject mButtonFeastSuit;

    public GameObject mButtonFriend;


    public Animator mAnimatorFriend;

    public GameObject mButtonMatch;

    public GameObject m_Icon_A;

    public GameObject m_Icon_S;

    public GameObject m_Icon_SS;

    public GameObject m_Icon_SSS;

    public GameObject m_Icon_Attire;

    public GameObject m_Label_Unlock;

    public GameObject m_Label_MapSwitch;

    public GameObject m_Label_UserName;

    public GameObject m_MissionName_Label;

    public GameObject m_MissionName_BG;

    public UIButton DownResBtn;

    public UIButton SRankingBtn;

    /// <summary>
    /// Starts at -1 so the first Update refreshes the map info, unless GameData.m_nCurPoint is
    /// itself -1.
    /// </summary>
    private int m_nLastPoint = -1;

    // 上一次请求消息中心的时间-- 静态变量,防止反复回到世界地图的时候发出该请求;
    public static float m_ftLastMsgCenterTime = -3600f;

    /// <summary>
    /// Binds the match, friend and festival-suit buttons through NGUI listeners, and the download
    /// and ranking buttons through SetClickEvent; the ranking button starts hidden.
    /// </summary>
    private void Start()
    {
        UIEventListener.Get(this.mButtonMatch).onClick = new UIEventListener.VoidDelegate(this.MatchEntryWindow_Open);//打开好姐姐竞技场
        UIEventListener.Get(this.mButtonFriend).onClick = new UIEventListener.VoidDelegate(this.OpenFriendWindow);//好友的点击
        UIEventListener.Get(this.mButtonFeastSuit).onClick = new UIEventListener.VoidDelegate(this.OpenFeastSuitWindow);//节日时装
        this.DownResBtn.SetClickEvent(new ClickEvent(this.OpenDownResWindowEvent), string.Empty);//下载启动
        this.SRankingBtn.SetClickEvent(new ClickEvent(this.OpenSRankingEvent), string.Empty);
        this.SRankingBtn.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        this.ShowMissionName();
    }

    // 关卡点改变时才刷新地图信息
    private void ShowMissionName()
    {
        // Polled every frame, but the early return means ResetMapInfo runs only on a frame where
        // m_nCurPoint differs from the last one seen; for example, moving from point 12 to 13
        // triggers exactly one refresh.
        if (GameData.m_nCurPoint == this.m_nLastPoint)
            return;

        // The point is recorded before the refresh, so if ResetMapInfo returns early on a missing
        // map or point, the same point is not retried every frame.
        this.m_nLastPoint = GameData.m_nCurPoint;
        this.ResetMapInfo();
    }


    //--- 初始化
    private void Reset()
    {
        // 玩家姓名的标签设置
        this.m_Label_UserName.GetComponent<UILabel>().text = PlayerHelper.InStance().mName;

        this.m_Label_MapSwitch.GetComponent<UILabel>().text = "地图切换";

        // 刷新地图上的新手引导提示和地图切换的红点提示
        BroadcastMessage("RefreshNewbie", SendMessageOptions.DontRequireReceiver);
        // BroadcastMessage reaches this GameObject and all its children, and DontRequireReceiver
        // keeps it quiet when none of them defines the method. Reset is not called inside this
        // class; Unity's SendMessage reaches private methods by name, which is how this class
        // drives other panels' Reset methods.
        BroadcastMessage("Refresh_MapSwitchFlag", SendMessageOptions.DontRequireReceiver);

        //--- 消息&奖励
        // 请求消息中心
        RequestMessageCenter();

        // 地图标题信息刷新
        this.ResetMapInfo();

        //--- 新手登陆奖励
        NewPlayer_7_Day_Prize();

        //--- 每月签到奖励
        MonthPrize();
        //--- 初次评论
        CommentOnPrize();

        // 活动弹出窗口
        ActivityPopUp();
    }

    // 请求在线活动数据
    private void RequestOnLineGiftData()
    {
        // Asks the server only when the online-gift activity exists and no gifts are cached yet,
        // so repeated message-center replies do not refetch.
        ActivityCtx activityContext = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_OnlineGift);
        if (activityContext == null) return;

        if (Singleton<OnlineGiftHelper>.InStance().mOnlineGifts.Count == 0)
        {
            Singleton<OnlineGiftHelper>.InStance().OnAskOnlineGiftInitialize((resp) =>
            {
                
            });
        }
    }

    // 请求更新时装柜时装信息
    private void RequestDepotPromotion()
    {
      
        // Unlike the online-gift request, there is no cache check, so this request goes out again
        // after every message-center reply.
        Singleton<AttrireDepotHelper>.InStance().OnAskClothDepotPromotion((resp) =>
        {
            int result = (int)resp["result"];
            if (result == (int)E_EACT.E_EACT_SUCCEED)
            {
              
            }
        });
    }

    // 新手7天登陆奖励
    private void NewPlayer_7_Day_Prize()
    {
        // FindMapMissionStatus(3) must return an entry; otherwise the login-prize prompt is
        // skipped entirely.
        MissionStatus status = Singleton<PlayerMissionHelper>.InStance().FindMapMissionStatus(3);
        if (status == null)
            return;
       
            // 请求每日领奖情况
            if (DailyAttendHelper.InStance().mRequstDailyAttendFlag == 1 && DailyAttendHelper.InStance().mHasAttendToday != -1)
            {
                // Requested only when mRequstDailyAttendFlag is 1 and mHasAttendToday is not -1.
                // The reply checks mHasAttendToday again after the request: -1 there keeps the
                // login-prize panel closed, and any other value opens it.
                DailyAttendHelper.InStance().OnAskDailyAttendInfo((resp) =>
                {
                    int result = (int)resp["result"];
                    if (result == (int)E_EACT.E_EACT_SUCCEED)
                    {
                        if (DailyAttendHelper.InStance().mHasAttendToday == -1)
                        {
                            return;
                        }

                        // 打开7天登陆奖励的界面
                        Base.GetInit().GetWindow("Panel-LogInPrize").SetActive(true);

                    }
                    else
                    {
                        // On a failed result the player sees only a notice, and the panel stays
                        // closed.
                        GameData.ShowNotice(result);
                    }
                });
            }
    }

    // 每月签到奖励
    private void MonthPrize()
    {
        // Requires a status entry for map mission 6, the same way the daily prompt requires
        // mission 3.
        MissionStatus status = Singleton<PlayerMissionHelper>.InStance().FindMapMissionStatus(6);
        if (status == null)
            return;
        // With no cached attendance entries, the content is fetched first and the decision waits
        // for the reply; otherwise the cached mFlag decides at once.
        if (MonthlyAttendHelper.InStance().mAttendInfos.Count == 0) 
        {
            MonthlyAttendHelper.InStance().OnAskMonthlyAttendContent((resp) =>
            {
              int result = (int)resp["result"];
              if (result == (int)E_EACT.E_EACT_SUCCEED)
              {
                  if (MonthlyAttendHelper.InStance().mFlag == 0)
                  {
                      return;
                  }
                  Base.GetInit().GetWindow("Panel-MonthPrizeWindow").SetActive(true);
              }
              else
              {
                  GameData.ShowNotice(result);
              }
            });
            // Returning here keeps the cached-path check below from running on data the pending
            // request has not filled yet, and stops the panel from being opened twice.
            return;
        }
        // An mFlag of 0 keeps the monthly panel closed; any nonzero value opens it.
        if (MonthlyAttendHelper.InStance().mFlag == 0)
        {
            return;
        }
        Base.GetInit().GetWindow("Panel-MonthPrizeWindow").SetActive(true);
    }

    // 活动弹窗
    private void ActivityPopUp()
    {
        // Called from Reset and again from the message-center reply. It clears mActShow after
        // opening the panel, so only the first call that finds a valid activity shows it.
        MissionStatus status = PlayerMissionHelper.InStance().FindMapMissionStatus(15);
        if (status == null)
            return;

        if (PlayerHelper.InStance().mActShow == 0)
            return;

        // mActShow is cast to an activity type. If no matching activity is loaded yet, the flag is
        // left as is, and the later call from the message-center reply can still succeed, because
        // that reply runs ActivitiesHelper.Initialize before its callback.
        ActivityCtx activityContext = Singleton<ActivitiesHelper>.InStance().FindActivity((EAcitivityType)Singleton<PlayerHelper>.InStance().mActShow);
        if (activityContext == null)
            return;

        Base.GetInit().GetWindow("Panel-HuoDong").SetActive(true);
        // Opens the activity panel on page 0, then lets ActivitiesWindow jump to the activity
        // named by mActShow.
        Base.GetInit().GetWindow("Panel-HuoDong").SendMessage("SetIndex", 0, SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-HuoDong").GetComponent<ActivitiesWindow>().ActPopUp((EAcitivityType)PlayerHelper.InStance().mActShow);

        // 关闭弹出界面
        PlayerHelper.InStance().mActShow = 0;
    }

    // 初次评论奖励
    private void CommentOnPrize()
    {
        // 每个账户 应该只提示一次
        string strSaveKey = PlayerHelper.InStance().mUID;
        // The key joins the account UID with a fixed suffix, so each account on this device is
        // prompted separately; for example, UID 1001 gives the key 1001CommentOn.
        strSaveKey += "CommentOn";

        // GetInt returns 0 for a missing key, so an account that was never prompted reads 0 and
        // continues.
        int nHad = PlayerPrefs.GetInt(strSaveKey);
        if (nHad == 1)
            return;

        // 判断是否新手
        MissionStatus status = PlayerMissionHelper.InStance().FindMapMissionStatus(5);
        if (status == null)
            return;

        // The flag is written only after the mission check passes, so a player without that status
        // is checked again on a later Reset. Save flushes it at once so the flag persists even if
        // the app does not exit normally.
        PlayerPrefs.SetInt(strSaveKey, 1);
        PlayerPrefs.Save();

        Base.GetInit().GetWindow("Panel-CommentOn").SetActive(true);
    }


    //----------------------------------------------------------//
    // 请求消息中心
    private void RequestMessageCenter()
    {
        // m_ftLastMsgCenterTime starts at -3600, so the first call passes. Because the field is
        // static, the one-minute throttle spans every return to the map; for example, a request at
        // t=100s blocks further requests until after t=160s.
        if (m_ftLastMsgCenterTime + 60.0f < Time.time)//距上次请求超过1分钟才请求
        {
            // The time is stamped before the request is sent, so a failed or slow reply still
            // counts toward the one-minute wait.
            m_ftLastMsgCenterTime = Time.time;
            // 请求消息中心数据
            OnAskMessageCenter((resp_Message) =>
            {
                //------------------------------------------------------// 请求消息中心完成后的动作
                RequestOnLineGiftData();            //在线活动
                RequestDepotPromotion();            //时装柜
                ActivityPopUp();
                //------------------------------------------------------//

                 // 新的消息数据产生，请求领奖中心的数据
                Debug.Log("消息中心是否有新消息" + m_bNewMsg);
                // OnAskMessageCenter set m_bNewMsg just before invoking this callback, so the
                // prize center is fetched only when that reply held at least one tiding; a failed
                // reply leaves the flag false.
                if (m_bNewMsg == true)
                {
                    OnAskPrizeCenter((resp_Prize) =>
                    {
                    });
                }
            });
        }
    }

    //标记消息中心有新消息
    bool m_bNewMsg = false;


    // 请求消息中心数据
    private void OnAskMessageCenter(Action<JObject> cb)
    {
        // Cleared before each request so the flag reflects only this reply's tidings.
        m_bNewMsg = false;
        CSAskTidings messageAsk = new CSAskTidings();
        messageAsk.uid = PlayerHelper.InStance().mUID;
        // Sends the highest message index seen so far, stored in GameData.m_nMessageMax.
        messageAsk.status = GameData.m_nMessageMax;
        UnityHttpHelper.InStance().PostLit(messageAsk, 10000, (resp) =>
        {
            int result = (int)resp["result"];
            Debug.Log("请求消息中心数据" + result);
            if (result == (int)E_EACT.E_EACT_SUCCEED)
            {
                // 更新在线活动状态
                ActivitiesHelper.InStance().Initialize(resp["activities"]);

                // 更新竞技门票信息
                HeartArenaHelper.InStance().InitializeHeartTicketInfo(resp["heartinfo"]["ctx"]);

                // 更新玩家体力值
                int power = int.Parse(resp["power"].ToString());
                // int.Parse on the token's text throws a FormatException if power is not a plain
                // integer.
                PlayerHelper.InStance().SetPower(power);

                //设置是门票信息已经请求到
                CommonData.bGet1v1TicketInfo = true;

                // 处理请求到的消息中心数据
                List<LadiesTidings> tidings = new List<LadiesTidings>();
                // 遍历消息数组
                JArray tidingsArray = JArray.Parse(resp["tidings"].ToString());
                // Each tiding is built from four fields: indx and type are parsed as integers,
                // while param and time are kept as strings.
                for (int i = 0; i < tidingsArray.Count; i++)
                {
                    LadiesTidings tid = new LadiesTidings();
                    tid.indx = int.Parse(tidingsArray[i]["indx"].ToString());
                    tid.type = int.Parse(tidingsArray[i]["type"].ToString());
                    tid.param = tidingsArray[i]["param"].ToString();
                    tid.time = tidingsArray[i]["time"].ToString();
                    tidings.Add(tid);
                }

                // 消息不为空，即为有新消息滞留服务器
                if (tidings.Count > 0)
                {
                    m_bNewMsg = true;
                }

                // New tidings are appended without checking for an existing indx, so an entry the
                // server sends twice is stored twice.
                for (int i = 0; i < tidings.Count; i++)
                {
                    GameData.m_MessageCenter.Add(tidings[i]);
                }
                // 更新消息最值
                for (int i = 0; i < GameData.m_MessageCenter.Count; i++)
                {
                    // The maximum is recomputed across the whole list and can only grow; for
                    // example, a stored maximum of 5 with new indices 6 and 9 becomes 9.
                    if (GameData.m_nMessageMax < GameData.m_MessageCenter[i].indx)
                        GameData.m_nMessageMax = GameData.m_MessageCenter[i].indx;
                }

            }
            else
            {
                GameData.ShowNotice(result);
            }

            // The callback runs whether or not the result succeeded, so RequestMessageCenter's
            // follow-up steps run after failed replies as well.
            if (cb != null)
            {
                cb(resp);
            }
        },false);
    }

    // 请求领奖中心
    private void OnAskPrizeCenter(Action<JObject> cb)
    {
        CSAskPrize prizeAsk = new CSAskPrize();
        prizeAsk.uid = PlayerHelper.InStance().mUID;
        // Sends the highest prize flag seen so far, in the same way the message request sends
        // m_nMessageMax.
        prizeAsk.flag = GameData.m_nPrizeMax;
        UnityHttpHelper.InStance().PostLit(prizeAsk, 10000, (resp) =>
        {
            int result = (int)resp["result"];
            Debug.Log("请求领奖中心数据" + result);
            if (result == (int)E_EACT.E_EACT_SUCCEED)
            {
                // 处理请求到的领奖中心数据
                List<LaidesPrize> price = new List<LaidesPrize>();
                // 遍历奖励数组
                JArray priceArray = JArray.Parse(resp["prizes"].ToString());
                for (int i = 0; i < priceArray.Count; i++)
                {
                    LaidesPrize pr = new LaidesPrize();
                    // Unlike the message parser, these fields use direct JToken casts rather than
                    // int.Parse on text.
                    pr.flag = (int)priceArray[i]["flag"];
                    pr.origin = (int)priceArray[i]["origin"];
                    pr.desc = (string)priceArray[i]["desc"];
                    pr.time = (string)priceArray[i]["time"];
                   
                    // 遍历内部的Item信息
                    JArray itemArray = JArray.Parse(priceArray[i]["item"].ToString());
                    for (int j = 0; j < itemArray.Count; j++)
                    {
                        ItemDesc item = new ItemDesc();
                        item.type = (int)itemArray[j]["type"];
                        item.param = (int)itemArray[j]["param"];
                      
                        pr.item.Add(item);
                    }

                    price.Add(pr);
                }

                for (int i = 0; i < price.Count; i++)
                {
                    GameData.m_PrizeCenter.Add(price[i]);
                }

                // 更新领奖最值
                for (int i = 0; i < GameData.m_PrizeCenter.Count; i++)
                {
                    // The same only-growing maximum as for messages, here keyed on each prize's
                    // flag.
                    if (GameData.m_nPrizeMax < GameData.m_PrizeCenter[i].flag)
                        GameData.m_nPrizeMax = GameData.m_PrizeCenter[i].flag;
                }

            }
            else
            {
                GameData.ShowNotice(result);
            }

            if (cb != null)
            {
                cb(resp);
            }
        },false);
    }


    //--- 地图标题信息刷新
    private void ResetMapInfo()
    {
        // 当前地图数据（达成条件
        MissionMap map = MapHelper.InStance().FindMissionMap(PlayerHelper.InStance().nMap);
        // With no map for PlayerHelper's nMap, the method returns before touching any widget, so
        // the previous icons and labels stay on screen.
        if (map == null)
            return;

        // 隐藏什么的。。
        this.m_Icon_A.SetActive(false);
        this.m_Icon_S.SetActive(false);
        this.m_Icon_SS.SetActive(false);
        this.m_Icon_SSS.SetActive(false);
        this.m_Icon_Attire.SetActive(false);

        // All five icons are hidden first, so at most one shows for a known condition; an
        // unrecognized nPassCondition leaves all of them hidden.
        switch (map.nPassCondition)
        {
            case (int)EMapUnlockCondition.EMAP_UNLOCK_EVAA:
                {
                    this.m_Icon_A.SetActive(true);
                }
                break;
            case (int)EMapUnlockCondition.EMAP_UNLOCK_EVAS:
                {
                    this.m_Icon_S.SetActive(true);
                }
                break;
            case (int)EMapUnlockCondition.EMAP_UNLOCK_EVASS:
                {
                    this.m_Icon_SS.SetActive(true);
                }
                break;
            case (int)EMapUnlockCondition.EMAP_UNLOCK_EVASSS:
                {
                    this.m_Icon_SSS.SetActive(true);
                }
                break;
            case (int)EMapUnlockCondition.EMAP_UNLOCK_CLOTHNUM:
                {
                    this.m_Icon_Attire.SetActive(true);
                    
                }
                break;
            default:
                break;
        }

        // 解锁条件--S
        this.m_Label_Unlock.GetComponent<UILabel>().text = string.Format("{0}/{1}", map.nPassEva, map.nPassVal);

        // 获取当前的关卡数据
        MissionPoint point = MapHelper.InStance().FindMapMissionPoint(GameData.m_nCurPoint);
        // The unlock label is set before this check, so it updates even when the current point is
        // missing; for example, nPassEva 3 and nPassVal 10 show as 3/10.
        if (point == null)
            return;

        // A point with mission ID 0 gets the fixed map-switch label. Otherwise the title reads ID,
        // dot, name, for example 12.name; if no title is found, the label keeps its previous text.
        if (point.nMissionID == 0)
        { //当为过渡地图时
            this.m_MissionName_Label.GetComponent<UILabel>().text = "切换地图";
        }
        else
        { // 任务关卡名称
            MissionHelper.MissionTle tle = MissionHelper.InStance().FindMissionTle(point.nMissionID);
            if (tle != null)
            {
                this.m_MissionName_Label.GetComponent<UILabel>().text = string.Format("{0}.{1}", tle.mMissionID, tle.mName);
            }
        }

    }

    // 打开1v1入口
    private void Open_1v1_Entry()
    {
        // The overlay lasts 1.5 seconds and the target panel appears through Invoke at 1.45
        // seconds, just before the overlay ends, so the swap happens behind it. The Invoke string
        // must match the To_ method name exactly, or nothing opens.
        SmallLoading.GetInit().Open(1.5f, true);
        this.Invoke("To_1v1_Entry", 1.45f);

        // 关闭世界地图
        Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(false);

        // DontRequireReceiver lets this send pass silently if Base has no DeleteLevel handler.
        Base.GetInit().SendMessage("DeleteLevel", SendMessageOptions.DontRequireReceiver);
    }

    private void To_1v1_Entry()
    {
        Base.GetInit().GetWindow("Panel-1v1-Entry").SetActive(true);
        Base.GetInit().GetWindow("Panel-1v1-Entry").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);

        Base.GetInit().GetWindow("Panel-PrizeTip-1v1").SetActive(true);
        Base.GetInit().GetWindow("Panel-PrizeTip-1v1").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);

        // Cover_Next goes to the cover panel only after the entry and prize-tip panels have been
        // activated and reset.
        Base.GetInit().GetWindow("Panel-Cover-To_1v1").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
    }

    // 打开喊话通道
    private void Open_GamingWindow()
    {
        SmallLoading.GetInit().Open(1.5f, true);//打开小的load动画
        this.Invoke("To_Gaming", 1.45f);

        // 关闭世界地图
        Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(false);

        Base.GetInit().SendMessage("DeleteLevel", SendMessageOptions.DontRequireReceiver);
    }

    private void To_Gaming()
    {
        Base.GetInit().GetWindow("Panel-GamingWindow").SetActive(true);
        // This Reset message carries EUI_Type.Gaming_Gold as its argument, unlike the
        // argument-less Reset sent to most panels here.
        Base.GetInit().GetWindow("Panel-GamingWindow").SendMessage("Reset", EUI_Type.Gaming_Gold, SendMessageOptions.DontRequireReceiver);

        Base.GetInit().GetWindow("Panel-Cover-Gaming").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
    }

    // 打开地图切换
    private void Open_MapSwitchWindow()
    {
        Base.GetInit().GetWindow("Panel-MapSwitchWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-MapSwitchWindow").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);

        // 标记已点击新的地图开放
        PlayerPrefs.SetInt(string.Format("NewFlagClick-{0}", GameData.m_nNewUnlockMapID), 1);
        PlayerPrefs.Save();
        BroadcastMessage("Refresh_MapSwitchFlag", SendMessageOptions.DontRequireReceiver);
    }

    private void MatchEntryWindow_Open(GameObject go)
    {
        // Click handler bound to mButtonMatch in Start; it follows the same overlay-then-Invoke
        // transition, landing in To_Match.
        SmallLoading.GetInit().Open(1.5f, true);		// 打开小的load动画
        this.Invoke("To_Match", 1.45f);
        Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(false);//退出世界地图


        Base.GetInit().SendMessage("DeleteLevel", SendMessageOptions.DontRequireReceiver);
    }

    private void To_Match()
    {
        Base.GetInit().GetWindow("Panel-MatchEntryWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-MatchEntryWindow").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
    }

    // 打开兑换码窗口
    private void ExchangeCodeOpen()
    {
        Base.GetInit().GetWindow("Panel-ExchangeCodeWindow").SetActive(true);
    }

    // 打开免费时装
    private void FreeChange_Open()
    {
        // The overlay here is opened for 5 seconds rather than 1.5, while the clothing panel still
        // appears after 1.45 seconds; SoundTip also plays the button prefab.
        SmallLoading.GetInit().Open(5.0f, true);
        this.Invoke("To_FreeChange", 1.45f);
        this.SoundTip();

        Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(false);

        Base.GetInit().SendMessage("DeleteLevel", SendMessageOptions.DontRequireReceiver);
    }

    private void To_FreeChange()
    {
        // 初始化存储结构
        AvtData sendData = new AvtData();
        // Every clothing and accessory slot is set to 0, while eyes, mouth and tattoo come from
        // the player's stored features.
        sendData.nHair_ID = 0;
        sendData.nCoat_ID = 0;

        // 上衣
        sendData.nUpDress_ID = 0;

        // 下衣
        sendData.nDownDress_ID = 0;
        // 连衣裙
        sendData.nOnePieceDress_ID = 0;
        // 袜子
        sendData.nStocking_ID = 0;
        // 鞋子id
        sendData.nShoes_ID = 0;
        // 头饰
        sendData.nDeck_Head_ID = 0;
        // 耳饰
        sendData.nDeck_Ear_ID = 0;

        // 项链
        sendData.nDeck_Neck_ID = 0;
        // 手饰
        sendData.nDeck_Hand_ID = 0;
        // 腰饰
        sendData.nDeck_Middle_ID = 0;
        // 腿饰
        sendData.nDeck_Leg_ID = 0;
        // 其他
        sendData.nDeck_Other_ID = 0;
        // 背包
        sendData.nDeck_Bag_ID = 0;
        // 眼睛
        sendData.nEye_ID = PlayerHelper.InStance().mEyes;
        // 嘴巴
        sendData.nMouth_ID = PlayerHelper.InStance().mMouth;
        // 纹身
        sendData.nTattoo_ID = PlayerHelper.InStance().mAdorn;

        // The girl model is activated, hidden, reset with sendData and given the current room
        // background; ShowGirl is sent only after all of that.
        Base.GetInit().m_Girl.SetActive(true);
        Base.GetInit().m_Girl.SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().m_Girl.SendMessage("Reset", sendData, SendMessageOptions.DontRequireReceiver);
        Base.GetInit().m_Girl.SendMessage("Change_BG", GameData.GetCurRoomBGResID(), SendMessageOptions.DontRequireReceiver);
        Base.GetInit().m_Girl.SendMessage("ShowGirl", SendMessageOptions.DontRequireReceiver);

        Base.GetInit().GetWindow("Panel-ChangeClothing").SetActive(true);
        Base.GetInit().GetWindow("Panel-ChangeClothing").SendMessage("Reset", EUI_Type.FreeChange, SendMessageOptions.DontRequireReceiver);
    }

    // 打开支线任务
    private void MissionTaxis_Open()
    {
        SmallLoading.GetInit().Open(1.5f, true);
        this.Invoke("To_MissionTaxis", 1.45f);
        this.SoundTip();
        // 关闭世界地图
        Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(false);

        Base.GetInit().SendMessage("DeleteLevel", SendMessageOptions.DontRequireReceiver);
    }

    private void To_MissionTaxis()
    {
        Base.GetInit().GetWindow("Panel-MissionTaxis").SetActive(true);
        Base.GetInit().GetWindow("Panel-MissionTaxis").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
    }

    // 地图切换
    private void Map_Switch()
    {
        // Unlike the other transitions, this one keeps the world map panel active and uses a
        // 5-second overlay; To_OtherMap performs the move after 1.45 seconds.
        SmallLoading.GetInit().Open(5.0f, true);//打开load动画
        this.Invoke("To_OtherMap", 1.45f);
        this.SoundTip();

        Base.GetInit().SendMessage("DeleteLevel", SendMessageOptions.DontRequireReceiver);
    }

    private void To_OtherMap()
    {
        // 上一个地图
        MissionPoint point = MapHelper.InStance().FindMapMissionPoint(GameData.m_nCurPoint);
        if (point == null)
            return;

        // 寻找目标地图
        MissionMap targetMap = MapHelper.InStance().FindMissionMap(point.nToWhere);

        // Returns with nothing changed when the current point or its target map is missing, or
        // when nToWhere equals the current map.
        if (targetMap == null)
            return;

        if (point.nToWhere == point.nMap)
            return;

        // Moving to a higher map ID enters the target map at its first point, and moving to a
        // lower one enters at its last point. For example, leaving map 2 for map 3 lands on map
        // 3's nFirstPoint, and leaving map 3 for map 2 lands on map 2's nLastPoint.
        if (point.nToWhere > point.nMap)
        {
            GameData.m_nCurPoint = targetMap.nFirstPoint;
        }
        else if (point.nToWhere < point.nMap)
        {
            GameData.m_nCurPoint = targetMap.nLastPoint;
        }

        // 更新地图
        PlayerHelper.InStance().nMap = point.nToWhere;

        // 更新任务点数
        MissionPoint point1 = MapHelper.InStance().FindMapMissionPoint(GameData.m_nCurPoint);
        // mPoint changes only when the landing point has a mission; a landing point with mission
        // ID 0 leaves the previous value in place.
        if (point1 != null)
        {
            if (point1.nMissionID != 0)
            {
                PlayerHelper.InStance().mPoint = point1.nMissionID;
            }
        }

        // 触发地图场景切换事件
        Base.GetInit().SendMessage("ChangeLevel", SendMessageOptions.DontRequireReceiver);
    }

    // 返回开始界面
    private void WorldMapToStart()
    {
        // 注销平台登录态
        ShareManager.GetInit().LogOutPlatform(false);

        // The platform logout call comes first, before the usual overlay, the world map hide and
        // the Invoke of To_Start.
        SmallLoading.GetInit().Open(1.5f, true);
        this.Invoke("To_Start", 1.45f);

        // 关闭世界地图
        Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(false);

        Base.GetInit().SendMessage("DeleteLevel", SendMessageOptions.DontRequireReceiver);
    }

    private void To_Start()
    {
        // 加载开始界面

        Base.GetInit().GetWindow("Panel-StartWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-StartWindow").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
    }

    private void SoundTip()
    {
        // Loads the named prefab from Resources on each call; a missing resource is skipped
        // without error.
        UnityEngine.Object clip = Resources.Load("da-an-niu");
        if (null != clip)
        {
            // The loaded asset must be a GameObject prefab or this cast throws; the instance is
            // destroyed 3 seconds after creation.
            GameObject tip = (GameObject)Instantiate(clip);
            Destroy(tip, 3.0f);
        }

    }

    private void Open_GroupBuyWindow()
    {
        Base.GetInit().GetWindow("Panel-WholeSaleWindow").SetActive(true);
    }

    private void Open_MonthCardWindow()
    {
        Base.GetInit().GetWindow("Panel-MonthCardWindow").SetActive(true);
    }

    private void Open_VipEntryWindow()
    {
        Base.GetInit().GetWindow("Panel-VipEntryWindow").SetActive(true);
        VipEntryWindow.m_nSrc = 0;
    }

    private void Open_LuckyRollWindow()
    {
        SmallLoading.GetInit().Open(1.5f, true);
        this.Invoke("To_LuckyRoll", 1.45f);
        Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(false);
        Base.GetInit().SendMessage("DeleteLevel", SendMessageOptions.DontRequireReceiver);
    }

    private void To_LuckyRoll()
    {
        Base.GetInit().GetWindow("Panel-LuckyRollWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-Cover-To_LuckyRoll").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
    }

    private void Open_NewYearWindow()
    {
        Base.GetInit().GetWindow("Panel-NewYear-Cracker").SetActive(true);
    }

    // 情人节：解冻和新时装入口
    private void Open_SweetDayWindow()
    {
        Base.GetInit().GetWindow("Panel-SweetDay-BG-Window").SetActive(true);
        Base.GetInit().GetWindow("Panel-SweetDay-Suit").SetActive(true);
    }

    private void Open_ConstellationWindow()
    {
        Base.GetInit().GetWindow("Panel-ConstellationWindow").SetActive(true);
    }

    void OpenFeastSuitWindow(GameObject go)
    {
        Base.GetInit().GetWindow("Panel-FeastSuitWindow").SetActive(true);
    }

    private void Open_FirstChargeWindow()
    {
        Base.GetInit().GetWindow("Panel-FirstChargeWindow").SetActive(true);
    }

    // 地图上的活动按钮(ActivitiesInfo)向上发来活动窗口的页
    private void OpenWindow(int nIndex)
    {
        // Same panel as the activity popup, but opened on the page index the caller sends rather
        // than page 0.
        Base.GetInit().GetWindow("Panel-HuoDong").SetActive(true);
        Base.GetInit().GetWindow("Panel-HuoDong").SendMessage("SetIndex", nIndex, SendMessageOptions.DontRequireReceiver);
    }

    private void OpenDownResWindowEvent(object obj)
    {
        DownResWindow.GetInit().Open(string.Empty);
    }

    private void OpenSRankingEvent(object obj)
    {
        Base.GetInit().GetWindow("Panel-SRanking").SetActive(true);
    }

    private void UpdateResBtnState(bool b)
    {
        // Applies the flag directly, showing the download-resources button on true and hiding it
        // on false.
        this.DownResBtn.gameObject.SetActive(b);
    }

    /// <summary>
    /// 打开商城的非充值菜单
    /// </summary>
    private void Open_MallWindow_Normal()
    {
        SmallLoading.GetInit().Open(1.5f, true);
        this.Invoke("ToMall_Normal", 1.45f);
        Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(false);
        Base.GetInit().SendMessage("DeleteLevel", SendMessageOptions.DontRequireReceiver);
    }
    private void ToMall_Normal()
    {
        Base.GetInit().GetWindow("Panel-MallWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-MallWindow").SendMessage("Reset", EUI_Type.Mall_Commend, SendMessageOptions.DontRequireReceiver);
    }
    /// <summary>
    /// 打开商城的充值菜单
    /// </summary>
    private void Open_MallWindow_Cash()
    {
        SmallLoading.GetInit().Open(1.5f, true);
        this.Invoke("ToMall_Cash", 1.45f);
        Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(false);
        Base.GetInit().SendMessage("DeleteLevel", SendMessageOptions.DontRequireReceiver);
    }

    private void ToMall_Cash()
    {
        Base.GetInit().GetWindow("Panel-MallWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-MallWindow").SendMessage("Reset", EUI_Type.Mall_Commend, SendMessageOptions.DontRequireReceiver);
        // Identical to ToMall_Normal, including the Mall_Commend page, followed by an extra
        // PayEvent message.
        Base.GetInit().GetWindow("Panel-MallWindow").SendMessage("PayEvent", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// 打开好友窗口
    /// </summary>
    /// <param name="go"></param>
    private void OpenFriendWindow(GameObject go)
    {
        SmallLoading.GetInit().Open(1.5f, true);
        this.Invoke("ToFriend", 1.45f);
        Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(false);
        Base.GetInit().SendMessage("DeleteLevel", SendMessageOptions.DontRequireReceiver);
    }

    private void ToFriend()
    {
        Base.GetInit().GetWindow("Panel-FriendWindow").SetActive(true);
    }


    void OnEnable()
    {
        // The animator is disabled and the button's rotation and scale are reset, so each enable
        // starts with a still, unscaled button; only UseFriendAnimator turns the animation back
        // on.
        mAnimatorFriend.enabled = false;
        mButtonFriend.transform.localRotation = Quaternion.identity;
        mButtonFriend.transform.localScale = new Vector3(1f, 1f, 1f);
        // UseFriendAnimator is handed to the chat manager as a callback, so the chat manager can
        // start the animation as well as the friend-list reply below.
        FriendChatManager.GetInit().StartGetChatInfo(UseFriendAnimator, false, 5f);
        // 请求好友列表信息
        CSAskFetchFriendList friendAsk = new CSAskFetchFriendList();

        UnityHttpHelper.InStance().Post(friendAsk, 10000, (resp) =>
        {

            int result = (int)resp["result"];
            if (result == (int)E_EACT.E_EACT_SUCCEED)
            {
                JArray array = JArray.Parse(resp["friendList"].ToString());
                // The loop stops at the first friend whose newer field is 1, since one is enough
                // to enable the animator; a failed result leaves the animator disabled.
                for (int i = 0; i < array.Count; i++)
                {
                    int isNew = int.Parse(array[i]["newer"].ToString());
                    if (isNew == 1)
                    {
                        UseFriendAnimator();
                        break;
                    }
                }

            }
        });

	}

    void UseFriendAnimator()
    {
        mAnimatorFriend.enabled = true;
    }
}
