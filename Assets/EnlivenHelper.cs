using System.Collections.Generic;
using Newtonsoft.Json.Linq;

/// <summary>
/// The liveness prizes: each prize's id and the points it needs, the player's points, and the claimed
/// prizes as bits of mPrizeFlag (bit id set = claimed); sent with the player's data.
/// </summary>
public class EnlivenHelper : Singleton<EnlivenHelper>
{
    public class EnlivenPrize
    {
        public int id;
        public int point;
    }

    public List<EnlivenPrize> mEnlivenPrizes = new List<EnlivenPrize>();
    public int mPrizeFlag;
    public int mEnlivenValue;

    // {value, flag, prizes:[{id, point}]}
    public void Initialize(JToken data)
    {
        mEnlivenValue = (int)data["value"];
        mPrizeFlag = (int)data["flag"];
        mEnlivenPrizes = data["prizes"].ToObject<List<EnlivenPrize>>();
    }
}
