/*
 * Loads the world maps and mission points from the MissionMap text asset when the instance is
 * constructed, indexes both by id and tracks the highest map id in mMaxMap. FindMissionMap returns
 * the cached map after recomputing nPassEva. For a clothes-count condition that is the total of
 * the player's clothes over the avatar parts from HAIRBACK up to AVTMAX. Otherwise it counts the
 * map's points whose mission score reaches the required rating or better. The returned map is the
 * shared cached object, so every lookup overwrites its nPassEva.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;

/// <summary>
/// The world maps and their mission points, from Resources/MissionMap.json on first use.
/// </summary>
public class MapHelper : Singleton<MapHelper>
{
    public int mMaxMap;
    private Dictionary<int, MissionMap> mMaps;
    private Dictionary<int, MissionPoint> mPoints;

    public MapHelper()
    {
        mMaps = new Dictionary<int, MissionMap>();
        mPoints = new Dictionary<int, MissionPoint>();
        TextAsset txt = Resources.Load("MissionMap", typeof(TextAsset)) as TextAsset;
        JObject table = JObject.Parse(txt.text);
        foreach (MissionMap map in table["maps"].ToObject<List<MissionMap>>())
        {
            mMaps[map.nID] = map;
            // mMaxMap starts at 0, so it only rises for positive ids.
            if (map.nID > mMaxMap)
                mMaxMap = map.nID;
        }
        foreach (MissionPoint point in table["points"].ToObject<List<MissionPoint>>())
            mPoints[point.nID] = point;
    }

    // 地图数据,达成数按玩家的关卡评价(或衣服数)算出
    public MissionMap FindMissionMap(int nMap)
    {
        MissionMap map;
        if (!mMaps.TryGetValue(nMap, out map))
            return null;
        // Reset on each call because the count accumulates on the shared cached object.
        map.nPassEva = 0;
        if (map.nPassCondition == (int)EMapUnlockCondition.EMAP_UNLOCK_CLOTHNUM)
        {
            for (AttireTle.EAvtPart part = AttireTle.EAvtPart.HAIRBACK; part < AttireTle.EAvtPart.AVTMAX; part++)
                map.nPassEva += Singleton<AttrireDepotHelper>.InStance().FindAttireTypeDepot(part).Length;
            return map;
        }
        // A、S、SS、SSS评价分别对应EMissionEvaLV的A到SSS,高的评价也算
        EMissionEvaLV need = EMissionEvaLV.EMISSIONEVA_LV_A + (map.nPassCondition - (int)EMapUnlockCondition.EMAP_UNLOCK_EVAA);
        // Inclusive range; e.g. if nPassCondition is EMAP_UNLOCK_EVAA + 2, need is
        // EMISSIONEVA_LV_A + 2, and points rated at that level or higher are counted.
        for (int i = map.nFirstPoint; i <= map.nLastPoint; i++)
        {
            MissionPoint point = FindMapMissionPoint(i);
            // Points missing from the table or with mission id 0 are skipped, not counted as
            // failures.
            if (point == null || point.nMissionID == 0)
                continue;
            MissionStatus status = Singleton<PlayerMissionHelper>.InStance().FindMapMissionStatus(point.nMissionID);
            if (status != null && Common.MissionEvaLvByScore(status.score) >= need)
                map.nPassEva++;
        }
        return map;
    }

    public MissionPoint FindMapMissionPoint(int nPoint)
    {
        MissionPoint point;
        return mPoints.TryGetValue(nPoint, out point) ? point : null;
    }
}
