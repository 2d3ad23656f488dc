/*
 * Keeps the group-buy goods list and the player's bought-id record as singleton state that is
 * refreshed from server replies. Both calls post with the player's uid. They change state only
 * when result equals E_EACT_SUCCEED, and they pass the raw reply to the callback whether or not it
 * succeeded. A successful buy also resets money, gems, power and the clothes depot from the reply.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

/// <summary>
/// The group-buy goods from the server and the ids the player has bought; buying one.
/// </summary>
public class GroupBuyHelper : Singleton<GroupBuyHelper>
{
    public List<GroupGoods> mGoods = new List<GroupGoods>();
    public List<int> mBuyRecord = new List<int>();

    public void OnAskGroupBuyContent(Action<JObject> callback)
    {
        CSAskGroupBuyContent req = new CSAskGroupBuyContent();
        req.uid = Singleton<PlayerHelper>.InStance().mUID;
        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
        {
            if ((int)resp["result"] == (int)E_EACT.E_EACT_SUCCEED)
            {
                mGoods = resp["goods"].ToObject<List<GroupGoods>>();
                mBuyRecord = resp["record"].ToObject<List<int>>();
            }
            callback(resp);
        });
    }

    public void OnAskBuyGroupBuyItem(int id, Action<JObject> callback)
    {
        CSAskBuyGroupBuyItem req = new CSAskBuyGroupBuyItem();
        req.uid = Singleton<PlayerHelper>.InStance().mUID;
        req.id = id;
        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
        {
            if ((int)resp["result"] == (int)E_EACT.E_EACT_SUCCEED)
            {
                // The record is replaced wholesale from the reply, not appended to; mGoods keeps
                // whatever the last content call loaded.
                mBuyRecord = resp["record"].ToObject<List<int>>();
                Singleton<PlayerHelper>.InStance().SetMoney((int)resp["money"]);
                Singleton<PlayerHelper>.InStance().SetGem((int)resp["gem"]);
                Singleton<PlayerHelper>.InStance().SetPower((int)resp["power"]);
                Singleton<AttrireDepotHelper>.InStance().FillDepot((JArray)resp["depot"]);
            }
            callback(resp);
        });
    }
}
