using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

/// <summary>
/// The monthly sign-in: this month's prizes by day and mFlag 1 while today is not signed yet.
/// </summary>
public class MonthlyAttendHelper : Singleton<MonthlyAttendHelper>
{
    public List<LadiesMonthlyAttendCtx> mAttendInfos = new List<LadiesMonthlyAttendCtx>();
    public int mFlag;

    // 回复即 SCRetMonthlyContent: flag, ctx:[{day, type, param}]
    public void OnAskMonthlyAttendContent(Action<JObject> callback)
    {
        CSAskMonthlyAttendContent req = new CSAskMonthlyAttendContent();
        req.uid = Singleton<PlayerHelper>.InStance().mUID;
        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
        {
            if ((int)resp["result"] == (int)E_EACT.E_EACT_SUCCEED)
            {
                mFlag = (int)resp["flag"];
                mAttendInfos = resp["ctx"].ToObject<List<LadiesMonthlyAttendCtx>>();
            }
            callback(resp);
        });
    }
}
