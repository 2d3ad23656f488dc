/*
 * Looks up stage table rows by mission id, parsing the JSON array into a dictionary on the first
 * lookup and keeping it for every later one.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;

/// <summary>
/// The stage table, from Resources/MissionTle.json on first use.
/// </summary>
public class MissionHelper : Singleton<MissionHelper>
{
    public class MissionTle
    {
        public int mMissionID;
        public string mName = string.Empty;
        public int mTimeLimit;          // 限时秒数,0为不限时
        public int[] mDisable = new int[0];  // 禁用的部件按钮
        public int[] mPrefix = new int[0];   // 关卡自带的时装
    }

    private Dictionary<int, MissionTle> mMissions;

    public MissionTle FindMissionTle(int nMissionID)
    {
        if (mMissions == null)
        {
            mMissions = new Dictionary<int, MissionTle>();
            TextAsset txt = Resources.Load("MissionTle", typeof(TextAsset)) as TextAsset;
            // Rows are keyed by mMissionID, so a repeated id keeps the last row, and an unknown id
            // returns null.
            foreach (MissionTle tle in JArray.Parse(txt.text).ToObject<List<MissionTle>>())
                mMissions[tle.mMissionID] = tle;
        }
        MissionTle result;
        return mMissions.TryGetValue(nMissionID, out result) ? result : null;
    }
}
