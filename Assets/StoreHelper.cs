using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

/// <summary>
/// The store's content from the server: goods sold for gold or gems (the VIP packs among them) and the
/// goods paid for on the platform; and buying one of the goods.
/// </summary>
public class StoreHelper : Singleton<StoreHelper>
{
    public List<LadiesStoreGoods> mStoreItems = new List<LadiesStoreGoods>();
    public List<RMBGoodsCtx> mStorePay = new List<RMBGoodsCtx>();

    public void OnAskStoreContent(Action<JObject> callback)
    {
        CSAskStoreContent req = new CSAskStoreContent();
        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
        {
            if ((int)resp["result"] == (int)E_EACT.E_EACT_SUCCEED)
            {
                mStoreItems = resp["goods"].ToObject<List<LadiesStoreGoods>>();
                mStorePay = resp["pay"].ToObject<List<RMBGoodsCtx>>();
            }
            callback(resp);
        });
    }

    public void OnAskBuyStoreGoods(int id, Action<JObject> callback)
    {
        CSAskStoreBuy req = new CSAskStoreBuy();
        req.iid = id;
        req.uid = Singleton<PlayerHelper>.InStance().mUID;
        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
        {
            if ((int)resp["result"] == (int)E_EACT.E_EACT_SUCCEED)
            {
                // 扣款与礼包内容以服务器为准
                Singleton<PlayerHelper>.InStance().SetMoney((int)resp["money"]);
                Singleton<PlayerHelper>.InStance().SetGem((int)resp["gem"]);
                Singleton<PlayerHelper>.InStance().SetPower((int)resp["power"]);
                Singleton<AttrireDepotHelper>.InStance().FillDepot((JArray)resp["depot"]);
            }
            callback(resp);
        });
    }
}
