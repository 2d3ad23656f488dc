/*
 * Talks to the feast suit exchange through UnityHttpHelper.Post. On success each reply is copied
 * into the fields and into the material and costume depots first. The caller's callback then
 * receives the reply whether or not it succeeded. OnAskFeastExchange reads mMaterialID, so it
 * relies on OnAskFeastInitialize having filled it.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

/// <summary>
/// The feast suit exchange: its name, the material it takes and how much came today, the outfits and
/// those already exchanged; and exchanging one.
/// </summary>
public class FeastSuitHelper : Singleton<FeastSuitHelper>
{
    public string mFeastName = string.Empty;
    public int mMaterialID;
    public int mMaterialToday;
    public List<FeastContent> mFeastPrizes = new List<FeastContent>();
    public List<int> mExchangeHistory = new List<int>();

    public void OnAskFeastInitialize(Action<JObject> callback)
    {
        CSAskFeastInitialize req = new CSAskFeastInitialize();
        req.uid = Singleton<PlayerHelper>.InStance().mUID;
        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
        {
            if ((int)resp["result"] == (int)E_EACT.E_EACT_SUCCEED)
            {
                mFeastName = (string)resp["name"];
                mMaterialID = (int)resp["material"];
                mMaterialToday = (int)resp["today"];
                // The prize and history lists are replaced whole by the reply, not merged.
                mFeastPrizes = resp["prizes"].ToObject<List<FeastContent>>();
                mExchangeHistory = resp["history"].ToObject<List<int>>();
                Singleton<MaterialDepotHelper>.InStance().SetMaterial(mMaterialID, (int)resp["num"]);
            }
            callback(resp);
        });
    }

    public void OnAskFeastExchange(int id, Action<JObject> callback)
    {
        CSAskFeastExchange req = new CSAskFeastExchange();
        req.uid = Singleton<PlayerHelper>.InStance().mUID;
        req.id = id;
        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
        {
            if ((int)resp["result"] == (int)E_EACT.E_EACT_SUCCEED)
            {
                // The history is extended locally with the asked id rather than reread from the
                // server.
                mExchangeHistory.Add(id);
                // The reply's num is stored as the new material count, not subtracted from the old
                // one.
                Singleton<MaterialDepotHelper>.InStance().SetMaterial(mMaterialID, (int)resp["num"]);
                Singleton<AttrireDepotHelper>.InStance().FillDepot((JArray)resp["depot"]);
            }
            callback(resp);
        });
    }
}
