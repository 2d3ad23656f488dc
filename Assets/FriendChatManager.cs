/*
 * Polls the server for chat messages and keeps unread ones in lists keyed by sender name.
 * StartGetChatInfo fetches once at once and, when looping, Update fetches again every spaceTime
 * seconds until StopGetChatInfo. After each successful fetch the stored callback runs if any
 * sender still has unread entries. Read messages live in a separate map that only its Add method
 * fills.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// 好友管理器
/// </summary>
public class FriendChatManager : MonoBehaviour
{
    System.Action CurActFun;
    /// <summary>
    /// 间隔时间
    /// </summary>
    private float spaceTime = 0.0f;
    private float curTime = 0.0f;
    private bool isStart = false;
    //未读聊天信息
    private Dictionary<string, List<string> > mNoReadMap = new Dictionary<string, List<string>>();
    //已读聊天信息
    private Dictionary<string, List<string>> mReadMap = new Dictionary<string, List<string>>();

    private static FriendChatManager pInit = null;

    public static FriendChatManager GetInit()
    {
        return pInit;
    }

    void Awake()
    {
        pInit = this;
    }
    /// <summary>
    /// 添加未读信息
    /// </summary>
    /// <param name="name"></param>
    /// <param name="txt"></param>
    public void AddNoReadInfo(string name,string txt)
    {
        if (mNoReadMap.ContainsKey(name))
        {
            mNoReadMap[name].Add(txt);
        }
        else
        {
            mNoReadMap[name] = new List<string>();
            mNoReadMap[name].Add(txt);
        }
    }
    /// <summary>
    /// 清理未读信息
    /// </summary>
    /// <param name="name"></param>
    public void ClearNoReadInfo(string name)
    {
        if (mNoReadMap.ContainsKey(name))
        {
            mNoReadMap[name].Clear();
            mNoReadMap.Remove(name);
        }
    }
    /// <summary>
    /// 获取未读聊天信息
    /// </summary>
    public Dictionary<string, List<string>> GetNoReadInfo()
    {
        // Returns the live dictionary, so a caller that changes it changes the manager's unread
        // state.
        return mNoReadMap;
    }

    /// <summary>
    /// 添加已读信息
    /// </summary>
    /// <param name="name"></param>
    /// <param name="txt"></param>
    public void AddReadChatInfo(string name, string txt)
    {
        if (mReadMap.ContainsKey(name))
        {
            mReadMap[name].Add(txt);
        }
        else
        {
            mReadMap[name] = new List<string>();
            mReadMap[name].Add(txt);
        }
    }
    /// <summary>
    /// 获取已读聊天信息
    /// </summary>
    public List<string> GetReadInfo(string name)
    {
        if (mReadMap.ContainsKey(name))
        {
            return mReadMap[name];
        }
        // Null, not an empty list, when the name has no read history.
        return null;
    }

    public void StartGetChatInfo(Action fun = null,bool isLoop = true,float _spaceTime = 5)
    {
        if (isLoop)
        {
            spaceTime = _spaceTime;
            // The countdown starts full, so looping polls fire now and then about every interval.
            // For example, the default 5 polls at 0, 5, 10 seconds.
            curTime = spaceTime;
            isStart = true;
            GetFriendChatInfo();
        }
        else
        {
            // A one-off fetch leaves isStart unchanged, so a loop already running keeps going.
            GetFriendChatInfo();
        }
        // Replaces any earlier callback, including with null.
        CurActFun = fun;     
    }

    public void StopGetChatInfo()
    {
        isStart = false;
    }

    void Disable()
    {
        isStart = false;
    }

    void Update()
    {
        if (isStart)
        {
            
                curTime -= Time.deltaTime;
                if (curTime <= 0)
                {
                    // Reset to the full interval rather than carrying over the overshoot, so the
                    // polls drift slightly later each cycle.
                    curTime = spaceTime;
                    GetFriendChatInfo();
                }
        }
    }
    /// <summary>
    /// 获取消息
    /// </summary>
    private void GetFriendChatInfo()
    {
        var info = new CSAskLadiesChat();
        UnityHttpHelper.InStance().PostLit(info, 10000, (JObject resp) =>
        {
            var result = (int)resp["result"];
            if ( result == (int)E_EACT.E_EACT_SUCCEED)
            {
                JArray list = JArray.Parse(resp["chatQueue"].ToString());
                for (int i = 0; i < list.Count; i++)
                {
                    var name = list[i]["fname"].ToString();
                    var tempStr = list[i]["txt"].ToString();
                    // New messages are appended per sender and stay until ClearNoReadInfo removes
                    // them.
                    AddNoReadInfo(name, tempStr);
                }
                Debug.Log("有信息的联系人数量: " + mNoReadMap.Count);
                // Runs on every successful poll while any unread entries remain, not only when new
                // ones arrived.
                if (mNoReadMap.Count > 0 && CurActFun != null)
                {
                    CurActFun();
                }
            }
            else
            {
                GameData.ShowNotice(result);
            }
        }, false);
    }
}
