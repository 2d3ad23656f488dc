/*
 * Holds the gem-investment count and the per-summon gem costs; the content call fills them and the
 * execute call advances the count. Both post with the player's uid, change state only on
 * E_EACT_SUCCEED and pass the reply to the callback either way.
 */
using System;
using Newtonsoft.Json.Linq;

/// <summary>
/// The gem investment (问转): summons made today (of 5) and the gems each summon costs; and making one.
/// </summary>
public class InvestContentHelper : Singleton<InvestContentHelper>
{
    public int m_time;
    /// <summary>
    /// Five zeroes until a successful content reply replaces the array with whatever length the
    /// server sends.
    /// </summary>
    public int[] m_prizes = new int[5];

    public void OnAskInvestContent(Action<JObject> callback)
    {
        CSAskInvestContent req = new CSAskInvestContent();
        req.uid = Singleton<PlayerHelper>.InStance().mUID;
        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
        {
            if ((int)resp["result"] == (int)E_EACT.E_EACT_SUCCEED)
            {
                m_time = (int)resp["time"];
                m_prizes = resp["prizes"].ToObject<int[]>();
            }
            callback(resp);
        });
    }

    public void OnAskInvestExe(Action<JObject> callback)
    {
        CSAskInvestExe req = new CSAskInvestExe();
        req.uid = Singleton<PlayerHelper>.InStance().mUID;
        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
        {
            if ((int)resp["result"] == (int)E_EACT.E_EACT_SUCCEED)
            {
                // Reads "times" here, while the content reply uses "time"; gems are set from
                // "sgem".
                m_time = (int)resp["times"];
                Singleton<PlayerHelper>.InStance().SetGem((int)resp["sgem"]);
            }
            callback(resp);
        });
    }
}
