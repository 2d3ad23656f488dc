/*
 * Looks up materials table rows by id, parsing the JSON array into a dictionary on the first
 * lookup and reusing that dictionary for every later one.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;

/// <summary>
/// The materials table, loaded from Resources/MaterialTle.json on first use.
/// </summary>
public class MaterialTleHelper : Singleton<MaterialTleHelper>
{
    private Dictionary<int, MaterialTle> mMaterials;

    public MaterialTle FindMaterialTle(int nID)
    {
        if (mMaterials == null)
        {
            mMaterials = new Dictionary<int, MaterialTle>();
            TextAsset txt = Resources.Load("MaterialTle", typeof(TextAsset)) as TextAsset;
            // A later row with the same nID replaces an earlier one, and an id with no row makes
            // the lookup return null.
            foreach (MaterialTle tle in JArray.Parse(txt.text).ToObject<List<MaterialTle>>())
                mMaterials[tle.nID] = tle;
        }
        MaterialTle result;
        return mMaterials.TryGetValue(nID, out result) ? result : null;
    }
}
