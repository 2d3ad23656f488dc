/*
 * Caches the lucky-draw state from the server and runs the single and ten draws. The init call
 * overwrites the fields only on E_EACT_SUCCEED; otherwise the earlier values stay, which before
 * any success are the defaults, including 100 for both discounts. On success each draw resets
 * money, gems, power and the clothes depot through OnDrawn, and only the single draw also updates
 * the free-draw count. Every call passes the reply to its callback either way, so callers must
 * check result themselves.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

/// <summary>
/// The lucky draw's data from the server: welcome text, prices and discounts (agio 100 = none) with
/// their end times, free draws, the prize list and the two nominated clothes lists; and the draws.
/// </summary>
public class LuckyRoulHelper : Singleton<LuckyRoulHelper>
{
    public string mWelcomeWorld = string.Empty;
    public int mFreeTime;
    public int mPriceOrigin_1;
    public int mPriceOrigin_10;
    public int mPriceNow_1;
    public int mPriceNow_10;
    public int mAgio_1 = 100;
    public int mAgio_10 = 100;
    public DateTime mAgioEnd_1;
    public DateTime mAgioEnd_10;
    public List<ItemDesc> mClothPrizeDetailShow = new List<ItemDesc>();
    /// <summary>
    /// Indexed 0 and 1 to match resp["nomi"][0] and [1]; both stay empty until init succeeds.
    /// </summary>
    public List<int>[] mNomiCloth = new List<int>[] { new List<int>(), new List<int>() };

    public void OnAskLuckyRoulInit(Action<JObject> callback)
    {
        CSAskLuckyRoulInit req = new CSAskLuckyRoulInit();
        req.uid = Singleton<PlayerHelper>.InStance().mUID;
        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
        {
            if ((int)resp["result"] == (int)E_EACT.E_EACT_SUCCEED)
            {
                mWelcomeWorld = (string)resp["welcome"];
                mFreeTime = (int)resp["free"];
                mPriceOrigin_1 = (int)resp["price1"];
                mPriceOrigin_10 = (int)resp["price10"];
                mPriceNow_1 = (int)resp["now1"];
                mPriceNow_10 = (int)resp["now10"];
                mAgio_1 = (int)resp["agio1"];
                mAgio_10 = (int)resp["agio10"];
                // 折扣剩余秒数,换成本地的结束时间
                mAgioEnd_1 = DateTime.Now.AddSeconds((int)resp["left1"]);
                mAgioEnd_10 = DateTime.Now.AddSeconds((int)resp["left10"]);
                // Replaced with the server's list in ItemDesc form; LuckyRoll_Preview reads it
                // each time it is enabled.
                mClothPrizeDetailShow = resp["prizes"].ToObject<List<ItemDesc>>();
                mNomiCloth[0] = resp["nomi"][0].ToObject<List<int>>();
                mNomiCloth[1] = resp["nomi"][1].ToObject<List<int>>();
            }
            callback(resp);
        });
    }

    public void OnAskLuckyRoulDraw(Action<JObject> callback)
    {
        CSAskLuckyRoulDraw req = new CSAskLuckyRoulDraw();
        req.uid = Singleton<PlayerHelper>.InStance().mUID;
        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
        {
            if ((int)resp["result"] == (int)E_EACT.E_EACT_SUCCEED)
            {
                mFreeTime = (int)resp["free"];
                OnDrawn(resp);
            }
            callback(resp);
        });
    }

    public void OnAskLuckyRoulDrawTen(Action<JObject> callback)
    {
        CSAskLuckyRoulDrawTen req = new CSAskLuckyRoulDrawTen();
        req.uid = Singleton<PlayerHelper>.InStance().mUID;
        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
        {
            if ((int)resp["result"] == (int)E_EACT.E_EACT_SUCCEED)
                OnDrawn(resp);
            callback(resp);
        });
    }

    // 抽中后的金钱、钻石、体力和时装柜以服务器为准
    void OnDrawn(JObject resp)
    {
        Singleton<PlayerHelper>.InStance().SetMoney((int)resp["money"]);
        Singleton<PlayerHelper>.InStance().SetGem((int)resp["gem"]);
        Singleton<PlayerHelper>.InStance().SetPower((int)resp["power"]);
        Singleton<AttrireDepotHelper>.InStance().FillDepot((JArray)resp["depot"]);
    }
}
