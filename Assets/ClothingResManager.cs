/// <summary>
/// 时装资源(asset bundle)的管理:离开试衣间等界面时释放已加载的资源。
/// </summary>
public class ClothingResManager
{
    private static ClothingResManager pInit = null;

    public static ClothingResManager GetInit()
    {
        if (pInit == null)
            pInit = new ClothingResManager();
        return pInit;
    }

    // bUnloadAllLoadedObjects 与 AssetBundle.Unload 的参数同义;时装的资源由 DownloadManager 加载
    public void ClearAllAssetBundle(bool bUnloadAllLoadedObjects)
    {
        DownloadManager.GetInit().ClearAllObj();
    }
}
