using System.Collections.Generic;

/// <summary>
/// The player's materials by id, as the server last told their counts.
/// </summary>
public class MaterialDepotHelper : Singleton<MaterialDepotHelper>
{
    private Dictionary<int, LadiesAsset> mMaterials = new Dictionary<int, LadiesAsset>();

    public LadiesAsset FindMaterial(int nID)
    {
        LadiesAsset asset;
        return mMaterials.TryGetValue(nID, out asset) ? asset : null;
    }

    public void SetMaterial(int nID, int nNum)
    {
        LadiesAsset asset = new LadiesAsset();
        asset.id = nID;
        asset.num = nNum;
        mMaterials[nID] = asset;
    }
}
