using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

/// <summary>
/// The stage-clear gift (过关有礼): the gift of each day and the claimed days as bits of m_mask (bit n =
/// day n, counted from 1); and claiming a day.
/// </summary>
public class MissionGiftHelper : Singleton<MissionGiftHelper>
{
    public MissionGift[] m_prize = new MissionGift[7];
    public int m_mask;

    public void OnAskMissionGift(Action<JObject> callback)
    {
        CSAskMissionGift req = new CSAskMissionGift();
        req.uid = Singleton<PlayerHelper>.InStance().mUID;
        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
        {
            if ((int)resp["result"] == (int)E_EACT.E_EACT_SUCCEED)
            {
                List<MissionGift> prizes = resp["prizes"].ToObject<List<MissionGift>>();
                m_prize = prizes.ToArray();
                m_mask = (int)resp["mask"];
            }
            callback(resp);
        });
    }

    public void OnAskGetMissionGift(int nIndex, Action<JObject> callback)
    {
        CSAskGetMissionGift req = new CSAskGetMissionGift();
        req.uid = Singleton<PlayerHelper>.InStance().mUID;
        req.index = nIndex;
        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
        {
            if ((int)resp["result"] == (int)E_EACT.E_EACT_SUCCEED)
            {
                m_mask = (int)resp["mask"];
                Singleton<AttrireDepotHelper>.InStance().FillDepot((JArray)resp["depot"]);
            }
            callback(resp);
        });
    }
}
