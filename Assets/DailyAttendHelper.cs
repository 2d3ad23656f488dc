using System;
using Newtonsoft.Json.Linq;

/// <summary>
/// The new player's 7-day login prize: whether today's prize is still to be taken
/// (mHasAttendToday -1 once it is taken or all 7 days are done).
/// </summary>
public class DailyAttendHelper : Singleton<DailyAttendHelper>
{
    public int mRequstDailyAttendFlag = 1;  // 1:本次登录还没请求过
    public int mHasAttendToday;

    public void OnAskDailyAttendInfo(Action<JObject> callback)
    {
        CSAskDailyAttendInfo req = new CSAskDailyAttendInfo();
        req.uid = Singleton<PlayerHelper>.InStance().mUID;
        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
        {
            if ((int)resp["result"] == (int)E_EACT.E_EACT_SUCCEED)
            {
                mRequstDailyAttendFlag = 0;
                mHasAttendToday = (int)resp["attend"];
            }
            callback(resp);
        });
    }
}
