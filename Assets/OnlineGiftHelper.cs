/*
 * Keeps the online-time gift list and the current countdown from the server. Initialization fills
 * the list and the countdown, and claiming a gift updates the countdown through Refresh and adds
 * each prize to the player's totals locally.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

/// <summary>
/// The online-time gifts: the list of gifts, the session now counting (0 once all are taken) and the
/// seconds left on it, from the server; and claiming the gift of a session.
/// </summary>
public class OnlineGiftHelper : Singleton<OnlineGiftHelper>
{
    public List<OnlineGift> mOnlineGifts = new List<OnlineGift>();
    public int mOnlineGiftSession;
    public int mOnlineLeftTime;

    /// <summary>
    /// Linear search by id that returns null when no gift has it.
    /// </summary>
    public OnlineGift FindOnlineGift(int id)
    {
        for (int i = 0; i < mOnlineGifts.Count; i++)
        {
            if (mOnlineGifts[i].id == id)
                return mOnlineGifts[i];
        }
        return null;
    }

    public void OnAskOnlineGiftInitialize(Action<JObject> callback)
    {
        CSAskOnlineGiftInitialize req = new CSAskOnlineGiftInitialize();
        req.uid = Singleton<PlayerHelper>.InStance().mUID;
        UnityHttpHelper.InStance().PostLit(req, 10000, (JObject resp) =>
        {
            if ((int)resp["result"] == (int)E_EACT.E_EACT_SUCCEED)
            {
                mOnlineGifts = resp["gifts"].ToObject<List<OnlineGift>>();
                // Both replies carry session and left, so Refresh is shared. On a failed result
                // nothing is changed, but the callback still runs.
                Refresh(resp);
            }
            callback(resp);
        });
    }

    public void OnAskOnlineGiftPrize(int id, Action<JObject> callback)
    {
        CSAskOnlineGiftPrize req = new CSAskOnlineGiftPrize();
        req.uid = Singleton<PlayerHelper>.InStance().mUID;
        req.session = id;
        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
        {
            if ((int)resp["result"] == (int)E_EACT.E_EACT_SUCCEED)
            {
                Refresh(resp);
                // Each prize goes through PlayerHelper.AddItem, which raises money, gems or power
                // or adds a costume to the depot, so the local totals follow the claim without a
                // new fetch.
                foreach (JToken prize in resp["prize"])
                {
                    ItemDesc item = new ItemDesc();
                    item.type = (int)prize["type"];
                    item.param = (int)prize["param"];
                    Singleton<PlayerHelper>.InStance().AddItem(item);
                }
            }
            callback(resp);
        });
    }

    // 当前计时的礼包与剩余秒数
    private void Refresh(JObject resp)
    {
        mOnlineGiftSession = (int)resp["session"];
        mOnlineLeftTime = (int)resp["left"];
    }
}
