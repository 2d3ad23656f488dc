/*
 * Keeps the player's stage results and bought hints in two dictionaries keyed by mission id,
 * rebuilt from the player data by Initialize, plus the daily sale target, which is fetched on its
 * own. Buying a hint updates the hint dictionary and the player's gold and gems from the reply,
 * and lookups return null for a stage with no entry.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

/// <summary>
/// The player's stage results and bought hints, from the player's data (CSAskLadyInfo).
/// A stage with no status has not been cleared.
/// </summary>
public class PlayerMissionHelper : Singleton<PlayerMissionHelper>
{
    private Dictionary<int, MissionStatus> mStatus = new Dictionary<int, MissionStatus>();
    private Dictionary<int, MissionTipStatus> mTipStatus = new Dictionary<int, MissionTipStatus>();

    // missions:[{id, score, avt}], tips:[{id, goldAd, gemAd}]
    public void Initialize(JObject data)
    {
        // Clearing first makes each call a full replacement, and a mission id repeated in the data
        // keeps its last entry.
        mStatus.Clear();
        mTipStatus.Clear();
        foreach (JToken m in data["missions"])
        {
            MissionStatus status = new MissionStatus();
            status.nMissionID = (int)m["id"];
            status.score = (int)m["score"];
            status.avt = (string)m["avt"];
            mStatus[status.nMissionID] = status;
        }
        foreach (JToken t in data["tips"])
        {
            MissionTipStatus tip = new MissionTipStatus();
            tip.nMissionID = (int)t["id"];
            tip.goldAd = (int)t["goldAd"];
            tip.gemAd = (int)t["gemAd"];
            mTipStatus[tip.nMissionID] = tip;
        }
    }

    public MissionStatus FindMapMissionStatus(int nMissionID)
    {
        MissionStatus status;
        return mStatus.TryGetValue(nMissionID, out status) ? status : null;
    }

    /// <summary>
    /// Null means the stage has no hint entry, which OnAskBuyMissionTip treats as nothing bought
    /// yet.
    /// </summary>
    public MissionTipStatus FindMapMissionTipStatus(int nMissionID)
    {
        MissionTipStatus tip;
        return mTipStatus.TryGetValue(nMissionID, out tip) ? tip : null;
    }

    // 购买关卡攻略:mod 为 EMissionTipCost;回复带关卡和玩家剩余的金币、钻石
    public void OnAskBuyMissionTip(int nMissionID, int nCostType, Action<JObject> callback)
    {
        CSAskMissionBuyTip req = new CSAskMissionBuyTip();
        req.mission = nMissionID;
        req.mod = nCostType;
        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
        {
            if ((int)resp["result"] == (int)E_EACT.E_EACT_SUCCEED)
            {
                // The entry is found by the mission id in the reply and made when missing, so
                // buying the first hint of a stage creates its record.
                MissionTipStatus tip = FindMapMissionTipStatus((int)resp["mission"]);
                if (tip == null)
                {
                    tip = new MissionTipStatus();
                    tip.nMissionID = (int)resp["mission"];
                    mTipStatus[tip.nMissionID] = tip;
                }
                // Any cost type other than Gold marks the gem hint: with nCostType Gold, goldAd
                // becomes 1, and with anything else, gemAd does.
                if (nCostType == (int)EMissionTipCost.Gold)
                    tip.goldAd = 1;
                else
                    tip.gemAd = 1;
                // SetMoney and SetGem overwrite the totals, so no cost is subtracted locally.
                Singleton<PlayerHelper>.InStance().SetMoney((int)resp["gold"]);
                Singleton<PlayerHelper>.InStance().SetGem((int)resp["gem"]);
            }
            callback(resp);
        });
    }

    // 每日清仓目标:三件时装、各需卖出的数量、已卖出的数量、奖励钻石、是否已领取
    public int[] mDailyItemID = new int[3];
    public int[] mDailyItemNeed = new int[3];
    public int[] mDailyStatus = new int[3];
    public int mDailyPrizeGem;
    public int mDailyIsGetPrize;

    public void OnAskDailySaleMissionContent(Action<JObject> callback)
    {
        CSAskDailySaleMission req = new CSAskDailySaleMission();
        req.uid = Singleton<PlayerHelper>.InStance().mUID;
        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
        {
            if ((int)resp["result"] == (int)E_EACT.E_EACT_SUCCEED)
            {
                // The arrays are replaced with the reply's arrays at whatever length it sends, so
                // the three-slot arrays above only hold until the first success.
                mDailyItemID = resp["items"].ToObject<int[]>();
                mDailyItemNeed = resp["need"].ToObject<int[]>();
                mDailyStatus = resp["status"].ToObject<int[]>();
                mDailyPrizeGem = (int)resp["gem"];
                mDailyIsGetPrize = (int)resp["get"];
            }
            callback(resp);
        });
    }
}
