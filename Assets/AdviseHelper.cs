/*
 * Looks up a mission's three hint texts (free, gold, gem) by mission id. On the first FindAdvise
 * call it parses the Advise JSON array from Resources into a dictionary, and later calls reuse it;
 * a repeated id keeps its last row, and an unknown id returns null.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;

/// <summary>
/// 关卡攻略表:每关的免费、金币、钻石三条提示,从 Resources/Advise.json 读取.
/// </summary>
public class AdviseHelper : Singleton<AdviseHelper>
{
    public class AdviseCtx
    {
        public int id;
        public string adFree = string.Empty;
        public string adGold = string.Empty;
        public string adGem = string.Empty;
    }

    private Dictionary<int, AdviseCtx> mAdvises;

    public AdviseCtx FindAdvise(int nMissionID)
    {
        if (mAdvises == null)
        {
            mAdvises = new Dictionary<int, AdviseCtx>();
            TextAsset txt = Resources.Load("Advise", typeof(TextAsset)) as TextAsset;
            foreach (AdviseCtx ctx in JArray.Parse(txt.text).ToObject<List<AdviseCtx>>())
                mAdvises[ctx.id] = ctx;
        }
        AdviseCtx result;
        return mAdvises.TryGetValue(nMissionID, out result) ? result : null;
    }
}
