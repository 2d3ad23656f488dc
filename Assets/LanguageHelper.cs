using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;

/// <summary>
/// The game's texts by id, from the language table in Resources.
/// </summary>
public class LanguageHelper : Singleton<LanguageHelper>
{
    private Dictionary<int, string> mLanguages;

    public string FindLanguage(int id)
    {
        if (mLanguages == null)
        {
            TextAsset txt = Resources.Load("Language", typeof(TextAsset)) as TextAsset;
            mLanguages = JObject.Parse(txt.text).ToObject<Dictionary<int, string>>();
        }
        string text;
        return mLanguages.TryGetValue(id, out text) ? text : string.Empty;
    }
}
