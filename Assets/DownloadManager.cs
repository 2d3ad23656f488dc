/*
 * Loads asset bundles from local storage and caches them by key. GetPath and GetIconPath turn a
 * name or an icon ID into a WWW URL, preferring a copy in persistent data and falling back to
 * StreamingAssets/Res. LoadTexture and LoadGameObject return the mainAsset of a cached bundle at
 * once. Otherwise the first request for a key starts a coroutine, and further requests for the
 * same key made while it runs are queued and called when it finishes. A failed texture load falls
 * back to an error image that is not cached. The unload methods and OnDisable release bundles with
 * Unload(true).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;

/// <summary>
///  下载
/// </summary>
public class DownloadManager : MonoBehaviour
{
    /// <summary>
    /// Loaded object bundles keyed by name, each kept until UnLoadObj or ClearAllObj.
    /// </summary>
    private Dictionary<string, AssetBundle> AssetBundleList = new Dictionary<string, AssetBundle>();

    /// <summary>
    /// Names whose load coroutine is still running; this list is what separates starting a load
    /// from queuing a callback.
    /// </summary>
    private List<string> curObjID = new List<string>();

    /// <summary>
    /// Extra callbacks for a name already loading. The first caller's callback is passed to the
    /// coroutine and is not stored here.
    /// </summary>
    private Dictionary<string, List<Action<GameObject>>> ObjAcDict = new Dictionary<string, List<Action<GameObject>>>();

    /// <summary>
    /// Loaded icon bundles keyed by icon ID.
    /// </summary>
    private Dictionary<int, AssetBundle> TextureList = new Dictionary<int, AssetBundle>();

    /// <summary>
    /// Icon IDs whose load coroutine is still running.
    /// </summary>
    private List<int> curLoadingID = new List<int>();

    /// <summary>
    /// Extra texture callbacks queued while an icon ID is loading. A list is cleared after use, but
    /// its key stays.
    /// </summary>
    private Dictionary<int, List<Action<Texture>>> AcDict = new Dictionary<int, List<Action<Texture>>>();

    private static DownloadManager pInit = null;

    #region 公共接口
    public static DownloadManager GetInit()
    {
        // Creates a holder GameObject on first use, so callers never need to place the manager in
        // a scene.
        if (pInit == null)
        {
            var obj = new GameObject("DownloadManager");
            pInit = obj.AddComponent<DownloadManager>();
        }  
        return pInit;
    }

    public string GetPath(string strName)
    {
        var result = string.Empty;

        // The persistent-data copy wins whenever it exists, so a downloaded bundle overrides the
        // one shipped in StreamingAssets.
        var pathName = Application.persistentDataPath + "/" + strName + ".unity3d";
        if (Application.isEditor)
        {
            if (File.Exists(pathName))
            {
                result = "file:///" + Application.persistentDataPath + "/" + strName + ".unity3d";
            }
            else
            {
                result = "file://" + Application.streamingAssetsPath + "/Res/" + strName + ".unity3d";
            }
        }
        else
        {
            if (File.Exists(pathName))
            {
                result = "file://" + Application.persistentDataPath + "/" + strName + ".unity3d";
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                result = Application.streamingAssetsPath + "/Res/" + strName + ".unity3d";
            }
            else
            {
                result = "file://" + Application.streamingAssetsPath + "/Res/" + strName + ".unity3d";
            }
        }
        return result;
    }

    public string GetIconPath(int iconID)
    {
        var result = string.Empty;
        var tempStr = string.Empty;

        // The thousands part selects the avatar part and the remainder is the file number. For
        // example, icon ID 5012 gives part value 5 and suffix 12.
        var kind = (AttireTle.EAvtPart) (iconID / 1000);
        var num = iconID%1000;
        switch (kind)
        {
            case AttireTle.EAvtPart.HAIRBACK:
                tempStr = string.Format("material-{0}", num);
                break;
            case AttireTle.EAvtPart.OVERCOAT:
                tempStr = string.Format("coat-{0}", num);
                break;
            case AttireTle.EAvtPart.CLOTH:
                tempStr = string.Format("up-dress-{0}", num);
                break;
            case AttireTle.EAvtPart.PANTS:
                tempStr = string.Format("down-dress-{0}", num);
                break;
            case AttireTle.EAvtPart.DRESS:
                tempStr = string.Format("one-piece-dress-{0}", num);
                break;
            case AttireTle.EAvtPart.HAIRFRONT:
                tempStr = string.Format("hair-{0}", num);
                break;
            case AttireTle.EAvtPart.SOCKS:
                tempStr = string.Format("stocking-{0}", num);
                break;
            case AttireTle.EAvtPart.SHOOES:
                tempStr = string.Format("shoes-{0}", num);
                break;
            case AttireTle.EAvtPart.HEADDRESS:
                tempStr = string.Format("deck-head-{0}", num);
                break;
            case AttireTle.EAvtPart.NECKLACE:
                tempStr = string.Format("deck-neck-{0}", num);
                break;
            case AttireTle.EAvtPart.EARRINGS:
                tempStr = string.Format("deck-ear-{0}", num);
                break;
            case AttireTle.EAvtPart.BRACELET:
                tempStr = string.Format("deck-hand-{0}", num);
                break;
            case AttireTle.EAvtPart.WAISTDEC:
                tempStr = string.Format("deck-middle-{0}", num);
                break;
            case AttireTle.EAvtPart.ANKLET:
                tempStr = string.Format("deck-leg-{0}", num);
                break;
            case AttireTle.EAvtPart.SPECIAL:
                tempStr = string.Format("deck-other-{0}", num);
                break;
            case AttireTle.EAvtPart.BAG:
                tempStr = string.Format("deck-bag-{0}", num);
                break;
            // Any ID whose part value matches no listed case is treated as a street icon named by
            // its offset from 100000. For example, 100023 gives "street-23".
            default:     
                tempStr = string.Format("street-{0}",(iconID-100000));
                break;
        }

        // The file is chosen exactly as in GetPath: persistent copy first, then
        // StreamingAssets/Res, with the Android URL form.
        var pathName = Application.persistentDataPath + "/" + tempStr + ".unity3d";
        if (Application.isEditor)
        {
            if (File.Exists(pathName))
            {
                result = "file:///" + Application.persistentDataPath + "/" + tempStr + ".unity3d";
            }
            else
            {
                result = "file://" + Application.streamingAssetsPath + "/Res/" + tempStr + ".unity3d";
            }
        }
        else
        {
            if (File.Exists(pathName))
            {
                result = "file://" + Application.persistentDataPath + "/" + tempStr + ".unity3d";
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                result = Application.streamingAssetsPath + "/Res/" + tempStr + ".unity3d";
            }
            else
            {
                result = "file://" + Application.streamingAssetsPath + "/Res/" + tempStr + ".unity3d";
            }
        }
        return result;
    }


    /// <summary>
    /// 加载ICON
    /// </summary>
    /// <param name="iconID"></param>
    /// <param name="ac"></param>
    public void LoadTexture(int iconID, Action<Texture> ac)
    {
        // Icon ID 0 is ignored, and its callback is never called.
        if (iconID == 0) return;

        if (TextureList.ContainsKey(iconID))
        {     
            // A cache hit calls the callback immediately, before LoadTexture returns.
            ac.Invoke((Texture)TextureList[iconID].mainAsset);
        }
        else
        {
            if (!curLoadingID.Contains(iconID))
            {
                curLoadingID.Add(iconID);
                // The first request for an ID starts the load and carries its own callback into
                // the coroutine.
                StartCoroutine(IELoadTexture(iconID, ac));
            }
            else
            {
                if (AcDict.ContainsKey(iconID))
                {
                    // Queued callbacks are deduplicated by delegate equality, so the same method
                    // on the same target is queued once.
                    if (!AcDict[iconID].Contains(ac))
                    {
                        AcDict[iconID].Add(ac);
                    }
                }
                else
                {
                    var list = new List<Action<Texture>>();
                    list.Add(ac);
                    AcDict.Add(iconID, list);
                }
            }
        }
    }

    /// <summary>
    /// 卸载texture
    /// </summary>
    /// <param name="iconID"></param>
    public void UnLoadTexture(int iconID)
    {
        // Unload(true) also destroys the textures loaded from the bundle, so any earlier texture
        // handed out for this ID is gone after this call.
        if (TextureList.ContainsKey(iconID))
        {
            TextureList[iconID].Unload(true);
            TextureList.Remove(iconID);
        }
    }

    public void ClearAllTexture()
    {
        var keys = new List<int>(TextureList.Keys);
        for (int i = 0; i < keys.Count; i++)
        {
            TextureList[keys[i]].Unload(true);
        }
        TextureList.Clear();
    }

    #endregion

    /// <summary>
    /// 加载图标
    /// </summary>
    /// <param name="iconID"></param>
    /// <param name="ac"></param>
    /// <returns></returns>

    private IEnumerator IELoadTexture(int iconID, Action<Texture> ac)
    {
        WWW www = null;
        try
        {
            www = new WWW(GetIconPath(iconID));
        }
        catch (System.Exception ex)
        {
            Debug.Log("MemoryErr_" + ex.ToString());
        }

        yield return www;

        // Cleared before the result is handled, so a new LoadTexture for this ID made after this
        // point starts a fresh load instead of queuing.
        curLoadingID.Remove(iconID);

        if (www.error == null)
        {
            try
            {
                // Order: the first caller, then caching, then every queued caller. If any callback
                // throws, the rest of this block is skipped and the exception is only logged.
                var pic = (Texture)www.assetBundle.mainAsset;
                ac.Invoke(pic);
                TextureList.Add(iconID, www.assetBundle);
                if (AcDict.ContainsKey(iconID))
                {
                    for (int i = 0; i < AcDict[iconID].Count; i++)
                    {
                        AcDict[iconID][i].Invoke(pic);
                    }
                    AcDict[iconID].Clear();
                }
            }
            catch (System.Exception ex)
            {
                Debug.Log("MemoryErr_" + ex.ToString());
            }
        }
        else
        {
            var strPath = string.Empty;
            if (Application.platform == RuntimePlatform.Android)
            {
                strPath = Application.streamingAssetsPath + "/err.png";
            }
            else
            {
                strPath = "file://" + Application.streamingAssetsPath + "/err.png";
            }

            try
            {
                www = new WWW(strPath);
            }
            catch (System.Exception ex)
            {
                Debug.Log("MemoryErr_" + ex.ToString());
            }

            yield return www;

            try
            {
                if (www.error == null)
                {
                    // The fallback texture goes to the first caller and to all waiters but is not
                    // cached, so the next request for this ID tries the bundle again.
                    var pic = www.texture;
                    ac.Invoke(pic);
                    if (AcDict.ContainsKey(iconID))
                    {
                        for (int i = 0; i < AcDict[iconID].Count; i++)
                        {
                            AcDict[iconID][i].Invoke(pic);
                        }
                        AcDict[iconID].Clear();
                    }

                    try
                    {
                        www.Dispose();
                    }
                    catch (System.Exception ex)
                    {
                        Debug.Log(ex.ToString());
                    }

                }
            }
            catch (System.Exception ex)
            {
                Debug.Log("MemoryErr_" + ex.ToString());
            }

            

            // Logged whenever the bundle load failed, whether or not the error image loaded.
            Debug.Log("没有找到图标__" + iconID);
        }
    }


    #region 额外公共接口
    /// <summary>
    /// 加载对象
    /// </summary>
    /// <param name="strName"></param>
    /// <param name="ac"></param>
    public void LoadGameObject(string strName, Action<GameObject> ac)
    {
        // Only the exact empty string is rejected here.
        if (strName == string.Empty) return;

        if (AssetBundleList.ContainsKey(strName))
        {
            // A cache hit returns the cached bundle's mainAsset synchronously.
            ac.Invoke((GameObject)AssetBundleList[strName].mainAsset);
        }
        else
        {
            if (!curObjID.Contains(strName))
            {
                curObjID.Add(strName);
                // The first request for a name starts the load; requests made while it runs are
                // queued in ObjAcDict.
                StartCoroutine(IELoadGameObject(strName, ac));
            }
            else
            {
                if (ObjAcDict.ContainsKey(strName))
                {
                    if (!ObjAcDict[strName].Contains(ac))
                    {
                        ObjAcDict[strName].Add(ac);
                    }
                }
                else
                {
                    var list = new List<Action<GameObject>>();
                    list.Add(ac);
                    ObjAcDict.Add(strName, list);
                }
            }
        }

    }

    /// <summary>
    /// 加载对象
    /// </summary>
    /// <param name="strName"></param>
    /// <param name="ac"></param>
    /// <returns></returns>
    private IEnumerator IELoadGameObject(string strName, Action<GameObject> ac)
    {
        WWW www = null;
        try
        {
            www = new WWW(GetPath(strName));
        }
        catch (System.Exception ex)
        {
            Debug.Log("MemoryErr_" + ex.ToString());
        }

        yield return www;
       

        try
        {
            // The name is removed from the in-flight list before the result is checked, both on
            // success and on failure.
            curObjID.Remove(strName);
            if (www.error == null)
            {
                var obj = (GameObject)www.assetBundle.mainAsset;
                // The bundle stays cached and is not unloaded here; the returned object is the
                // bundle's mainAsset.
                AssetBundleList.Add(strName, www.assetBundle);
                ac.Invoke(obj);
                if (ObjAcDict.ContainsKey(strName))
                {
                    for (int i = 0; i < ObjAcDict[strName].Count; i++)
                    {
                        ObjAcDict[strName][i].Invoke(obj);
                    }
                    ObjAcDict[strName].Clear();
                }
            }
            else
            {

                // On failure the error is only logged, as a warning in the editor, and no callback
                // is called.
                if (Application.isEditor)
                {
                    Debug.LogWarning(www.error);
                }
                else
                {
                    Debug.Log(www.error);
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log("MemoryErr_" + ex.ToString());
        }
    }

    /// <summary>
    /// 卸载
    /// </summary>
    /// <param name="name"></param>
    public void UnLoadObj(string name)
    {
        if (AssetBundleList.ContainsKey(name))
        {
            // Unload(true) also destroys assets already taken from the bundle, so GameObjects
            // handed out earlier lose them.
            AssetBundleList[name].Unload(true);
            AssetBundleList.Remove(name);
        }
    }

    public void ClearAllObj()
    {
        var keys = new List<string>(AssetBundleList.Keys);
        for (int i = 0; i < keys.Count; i++)
        {
            AssetBundleList[keys[i]].Unload(true);
        }
        AssetBundleList.Clear();
    }

    /// <summary>
    /// 加载TextAsset
    /// </summary>
    /// <param name="strName"></param>
    /// <param name="ac"></param>
    public void LoadTextAsset(string strName, Action<TextAsset> ac)
    {
        // Unlike the other loaders, this has no cache and no deduplication; each call loads the
        // bundle again.
        StartCoroutine(IELoadTextAsset(strName, ac));
    }
    private IEnumerator IELoadTextAsset(string strName, Action<TextAsset> ac)
    {
        WWW www = null;
        try
        {
            www = new WWW(GetPath(strName));
        }
        catch (System.Exception ex)
        {
            Debug.Log("MemoryErr_" + ex.ToString());
        }

        yield return www;

        try
        {
            // Expects the bundle's mainAsset to be a GameObject carrying OffsetFile and passes on
            // its m_Offset_File. Unload(false) then frees the bundle but keeps the loaded asset
            // alive for the caller.
            var of = ((GameObject)www.assetBundle.mainAsset).GetComponent<OffsetFile>();
            ac.Invoke(of.m_Offset_File);
            www.assetBundle.Unload(false);
        }
        catch (System.Exception ex)
        {
            Debug.Log("MemoryErr_" + ex.ToString());
        }


    }
    #endregion

    void OnDisable()
    {
        // Disabling the manager releases every cached object and icon bundle, including assets
        // still in use.
        ClearAllObj();
        ClearAllTexture();
    }
}
