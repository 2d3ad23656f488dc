using System;
using Newtonsoft.Json.Linq;

/// <summary>
/// The map's level chest (BoxPreviewWindow type 1): claims its prizes from the server, which sends
/// back the prizes and the player's money, gems, power and depot after them.
/// </summary>
public class OutpostHelper : Singleton<OutpostHelper>
{
    public void OnAskGetOutpost(int nBoxID, Action<JObject> callback)
    {
        CSAskOutpostPrize req = new CSAskOutpostPrize();
        req.outpostid = nBoxID;
        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
        {
            if ((int)resp["result"] == (int)E_EACT.E_EACT_SUCCEED)
            {
                OnGetPrizes(resp);
            }
            callback(resp);
        });
    }

    // 领取宝箱后的金钱、钻石、体力与时装柜
    public static void OnGetPrizes(JObject resp)
    {
        Singleton<PlayerHelper>.InStance().SetMoney((int)resp["money"]);
        Singleton<PlayerHelper>.InStance().SetGem((int)resp["gem"]);
        Singleton<PlayerHelper>.InStance().SetPower((int)resp["power"]);
        Singleton<AttrireDepotHelper>.InStance().FillDepot((JArray)resp["depot"]);
    }
}
