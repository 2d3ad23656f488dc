/*
 * Looks up rows of the clothes table by item id. The JSON array in Resources is parsed into a
 * dictionary on the first call; a repeated id keeps its last row, and an unknown id returns null.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;

/// <summary>
/// The clothes table, loaded from Resources/AttireTle.json on first use.
/// </summary>
public class AttireTleHelper : Singleton<AttireTleHelper>
{
    private Dictionary<int, AttireTle> mAttires;

    public AttireTle FindAttireTle(int nID)
    {
        if (mAttires == null)
        {
            mAttires = new Dictionary<int, AttireTle>();
            TextAsset txt = Resources.Load("AttireTle", typeof(TextAsset)) as TextAsset;
            foreach (AttireTle tle in JArray.Parse(txt.text).ToObject<List<AttireTle>>())
                mAttires[tle.nItemID] = tle;
        }
        AttireTle result;
        return mAttires.TryGetValue(nID, out result) ? result : null;
    }
}
