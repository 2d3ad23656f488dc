/*
 * Loads the Tips text asset from Resources once, parses it as a JSON array of strings, and GetTip
 * returns a random entry.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;

/// <summary>
/// The loading screen's tips, from the tips table in Resources.
/// </summary>
public class TipsManager
{
    private static TipsManager pInit = null;
    private List<string> mTips;

    public static TipsManager GetInit()
    {
        if (pInit == null)
        {
            pInit = new TipsManager();
            TextAsset txt = Resources.Load("Tips", typeof(TextAsset)) as TextAsset;
            pInit.mTips = JArray.Parse(txt.text).ToObject<List<string>>();
        }
        return pInit;
    }

    public string GetTip()
    {
        // Integer Random.Range excludes the maximum, so the index runs from 0 to Count-1; an empty
        // table gives index 0, which is out of range.
        return mTips[Random.Range(0, mTips.Count)];
    }
}
