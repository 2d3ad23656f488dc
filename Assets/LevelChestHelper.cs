using System;
using Newtonsoft.Json.Linq;

/// <summary>
/// The map's rating chest (BoxPreviewWindow type 2), claimed like the level chest.
/// </summary>
public class LevelChestHelper : Singleton<LevelChestHelper>
{
    public void OnAskGetLevelChest(int nBoxID, Action<JObject> callback)
    {
        CSAskLevelChestPrize req = new CSAskLevelChestPrize();
        req.chestid = nBoxID;
        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
        {
            if ((int)resp["result"] == (int)E_EACT.E_EACT_SUCCEED)
            {
                OutpostHelper.OnGetPrizes(resp);
            }
            callback(resp);
        });
    }
}
