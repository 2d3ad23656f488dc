/*
 * Keeps the player's clothes in a dictionary keyed by id. It is filled wholesale from server
 * replies and topped up locally by AddAttire. The two server requests refill it on success and
 * then always hand the raw reply to the caller, success or not. The part of an item is its id
 * divided by 1000.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

/// <summary>
/// The player's clothes depot, filled from the server's reply (CSAskClothDepot) and kept up to date
/// when clothes are bought.
/// </summary>
public class AttrireDepotHelper : Singleton<AttrireDepotHelper>
{
    private Dictionary<int, AttireInst> mDepot = new Dictionary<int, AttireInst>();

    public AttireInst FindAttireInstByID(int nID)
    {
        AttireInst inst;
        return mDepot.TryGetValue(nID, out inst) ? inst : null;
    }

    // 某部位的全部时装,按 id 排列;没有时为空数组
    public AttireInst[] FindAttireTypeDepot(AttireTle.EAvtPart part)
    {
        List<AttireInst> list = new List<AttireInst>();
        // For example, ids 2005 and 2001 both have 2005 / 1000 = 2, so both belong to CLOTH.
        foreach (AttireInst inst in mDepot.Values)
        {
            if (inst.nID / 1000 == (int)part)
                list.Add(inst);
        }
        // Dictionary order is not defined, so sorting gives a stable order for the list rows.
        list.Sort((a, b) => a.nID.CompareTo(b.nID));
        return list.ToArray();
    }

    // 服务器下发的时装列表:[{id, num, new, active}]
    public void FillDepot(JArray cloth)
    {
        // Each reply replaces the whole depot; entries missing from it are dropped.
        mDepot.Clear();
        foreach (JToken c in cloth)
        {
            AttireInst inst = new AttireInst();
            inst.nID = (int)c["id"];
            inst.nNum = (int)c["num"];
            inst.nNewFlag = (int)c["new"];
            inst.nActiveFlag = (int)c["active"];
            // A repeated id in the reply overwrites the earlier entry.
            mDepot[inst.nID] = inst;
        }
    }

    // 获得时装:已有的加数量,没有的作为新时装
    public void AddAttire(int nID, int nNum)
    {
        AttireInst inst = FindAttireInstByID(nID);
        // A new item starts marked as new and unlocked with zero count, and then gets nNum added.
        if (inst == null)
        {
            inst = new AttireInst();
            inst.nID = nID;
            inst.nNewFlag = 1;
            inst.nActiveFlag = 1;
            mDepot[nID] = inst;
        }
        inst.nNum += nNum;
    }

    // 请求更新时装柜时装信息
    public void OnAskClothDepotPromotion(Action<JObject> callback)
    {
        CSAskClothDepot req = new CSAskClothDepot();
        req.uid = Singleton<PlayerHelper>.InStance().mUID;
        UnityHttpHelper.InStance().PostLit(req, 10000, (JObject resp) =>
        {
            if ((int)resp["result"] == (int)E_EACT.E_EACT_SUCCEED)
                FillDepot((JArray)resp["cloth"]);
            // The callback runs even on failure, so callers must check result themselves.
            callback(resp);
        });
    }

    // 购买时装:type 0 为按表价购买
    public void OnAskBuyCloth(int nItemID, int type, Action<JObject> callback)
    {
        CSAskBuyCloth req = new CSAskBuyCloth();
        req.uid = Singleton<PlayerHelper>.InStance().mUID;
        req.cloth = nItemID;
        req.type = type;
        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
        {
            if ((int)resp["result"] == (int)E_EACT.E_EACT_SUCCEED)
            {
                Singleton<PlayerHelper>.InStance().SetMoney((int)resp["money"]);
                Singleton<PlayerHelper>.InStance().SetGem((int)resp["gem"]);
                // The server's depot list replaces the local one, rather than adding the bought
                // item locally.
                FillDepot((JArray)resp["depot"]);
            }
            callback(resp);
        });
    }
}
