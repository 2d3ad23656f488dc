using System;
using Newtonsoft.Json.Linq;

/// <summary>
/// The daily free power event: whether it runs and a prize waits, and claiming the power.
/// </summary>
public class DailyPowerHelper : Singleton<DailyPowerHelper>
{
    public void OnAskDailyPowerInfo(Action<JObject> callback)
    {
        CSAskDailyPowerInfo req = new CSAskDailyPowerInfo();
        req.uid = Singleton<PlayerHelper>.InStance().mUID;
        UnityHttpHelper.InStance().PostLit(req, 10000, callback);
    }

    public void OnAskGetDailyPower(Action<JObject> callback)
    {
        CSAskGetDailyPower req = new CSAskGetDailyPower();
        req.uid = Singleton<PlayerHelper>.InStance().mUID;
        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
        {
            // 回复的 power 是领取后的体力
            if ((int)resp["result"] == (int)E_EACT.E_EACT_SUCCEED)
                Singleton<PlayerHelper>.InStance().SetPower((int)resp["power"]);
            callback(resp);
        });
    }
}
