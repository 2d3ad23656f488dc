/*
 * Builds a download panel for level resource lists. On the first Open, a coroutine downloads two
 * fixed text lists and one range-named list per map segment into persistent storage. It creates a
 * DownResInfo row under curTable for each list and stores the rows in LevelInfoList by name. Later
 * opens only ask the row with the given name to start downloading. Once the panel has opened, a
 * check every second recolors the tip label. On a non-LAN connection while isForce is false, it
 * pauses every row and asks whether to continue. Rows report their own removal through
 * DeleteLevelInfo, which relays the table and can start the level name held from the first open.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

/// <summary>
///  下载界面
/// </summary>
public class DownResWindow : MonoBehaviour
{
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public UIButton CloseBtn;

    /// <summary>
    /// 界面物品
    /// </summary>
    public GameObject Obj;

    /// <summary>
    /// 界面父类
    /// </summary>
    public Transform BtnParent;

    /// <summary>
    /// Parent of every created row; its Reposition lays the rows out.
    /// </summary>
    public UITable curTable;

    /// <summary>
    /// Template cloned once per list; the clone must carry a DownResInfo component, because the row
    /// setup reads it without a null check.
    /// </summary>
    public GameObject InfoObj;

    /// <summary>
    /// 下载提示
    /// </summary>
    public UILabel TipsLab;

    /// <summary>
    /// Once true, the network check only updates the label and no longer pauses rows or shows the
    /// prompt. Either answer to the prompt sets it.
    /// </summary>
    public bool isForce = false;

    /// <summary>
    /// Ensures CheckNet is scheduled by InvokeRepeating only once, however often Open is called.
    /// </summary>
    private bool isCheckNet = false;

    /// <summary>
    /// The first Open builds the rows through IE_GetTxt, and every later Open goes straight to
    /// StartDownLoad.
    /// </summary>
    private bool isInit = false;

    //当前关卡文件列表
    private Dictionary<string, DownResInfo> LevelInfoList = new Dictionary<string, DownResInfo>();

    /// <summary>
    /// Base folder for the list files; each request appends the list name and ".txt".
    /// </summary>
    private string downTxtUrl = "http://res.example/mm_loyal_ext/DownList/";


    /// <summary>
    /// Set by Awake, so GetInit returns null before any instance has woken and returns the most
    /// recently woken one after that.
    /// </summary>
    private static DownResWindow pInit = null;

    void Awake()
    {
        pInit = this;
    }

    public static DownResWindow GetInit()
    {
        return pInit;
    }

    /// <summary>
    /// Level name passed to the first Open. It waits here until a row deletion triggers LateStart,
    /// which starts that level's download and clears the name.
    /// </summary>
    private string tempName = string.Empty;

    void Start()
    {

        // Inside the editor the base folder is replaced with a local-network host before any list
        // is requested.
        if (Application.isEditor)
        {
            downTxtUrl = "http://192.168.10.34/mm_loyal_ext/DownList/";
        }
        //关闭按钮
        CloseBtn.SetClickEvent(CloseEvent);
    }

    /// <summary>
    /// 获取配置文件
    /// </summary>
    /// <returns></returns>
    private System.Collections.IEnumerator IE_GetTxt(string levelName = "")
    {
        // Kept so that DeleteLevelInfo can later start this level through LateStart.
        tempName = levelName;

        string name = "choujiang";
        string pathName = Application.persistentDataPath + "/" + name + ".txt";
        WWW www = new WWW(downTxtUrl + name + ".txt");
        yield return www;
        // A failed download creates no row and is not retried; the coroutine simply moves on to
        // the next list.
        if (www.error == null)
        {
            File.WriteAllBytes(pathName, www.bytes);
            if (www.assetBundle != null)
            {
                www.assetBundle.Unload(true);
            }

            GameObject obj = (GameObject)Instantiate(InfoObj);
            obj.transform.parent = curTable.transform;
            obj.transform.localScale = Vector3.one;
            DownResInfo info = obj.GetComponent<DownResInfo>();
            // The two fixed lists are created with isAutoDelete false and fixed IDs 1000 and 1001;
            // range lists use true and 1000 plus their index.
            info.isAutoDelete = false;
            info.StrName = name;
            info.resID = 1000;
            AddLevelInfo(name, info);
        }

        // The second fixed list is always fetched again, even if a copy already exists on disk.
        name = "huodong";
        pathName = Application.persistentDataPath + "/" + name + ".txt";
        www = new WWW(downTxtUrl + name + ".txt");
        yield return www;
        if (www.error == null)
        {
            File.WriteAllBytes(pathName, www.bytes);
            if (www.assetBundle != null)
            {
                www.assetBundle.Unload(true);
            }

            GameObject obj = (GameObject)Instantiate(InfoObj);
            obj.transform.parent = curTable.transform;
            obj.transform.localScale = Vector3.one;
            DownResInfo info = obj.GetComponent<DownResInfo>();
            info.isAutoDelete = false;
            info.StrName = name;
            info.resID = 1001;
            AddLevelInfo(name, info);
        }

        

        // Range names start at index 2 and stop before mMaxMap. For example, with mMaxMap 5 the
        // loop yields "21~30" (resID 1002), "31~40" (1003) and "41~50" (1004).
        int maxPoint = MapHelper.InStance().mMaxMap;
        for (int i = 2; i < maxPoint; i++)
        {
            name = (i * 10 + 1) + "~" + (i * 10 + 10);
            pathName = Application.persistentDataPath + "/" + name + ".txt";
            // A range list already on disk is not downloaded again, but it still gets a row,
            // exactly as a fresh download does.
            if (!File.Exists(pathName))
            {
                www = new WWW(downTxtUrl + name + ".txt");
                yield return www;
                if (www.error == null)
                {
                    File.WriteAllBytes(pathName, www.bytes);
                    if (www.assetBundle != null)
                    {
                        www.assetBundle.Unload(true);
                    }
                    GameObject obj = (GameObject)Instantiate(InfoObj);
                    obj.transform.parent = curTable.transform;
                    obj.transform.localScale = Vector3.one;
                    DownResInfo info = obj.GetComponent<DownResInfo>();
                    info.isAutoDelete = true;
                    info.StrName = name;
                    info.resID = i + 1000;
                    AddLevelInfo(name, info);
                }
            }
            else
            {
                GameObject obj = (GameObject)Instantiate(InfoObj);
                obj.transform.parent = curTable.transform;
                obj.transform.localScale = Vector3.one;
                DownResInfo info = obj.GetComponent<DownResInfo>();
                info.isAutoDelete = true;
                info.StrName = name;
                info.resID = i + 1000;
                AddLevelInfo(name, info);
            }
        }
        // Lays out the table once, after all rows have been added.
        UpdateTable();
    }


    /// <summary>
    /// 检测网络
    /// </summary>
    private void CheckNet()
    {
        // Only a LAN connection counts as WiFi. Carrier data and no connection at all both fall
        // into the warning branch.
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            TipsLab.color = Color.green;
            TipsLab.text = "您现在处于WIFI环境，可以放心下载哦~";
        }
        else
        {
            TipsLab.color = Color.red;
            TipsLab.text = "您现在处于运营商流量环境，下载需要消耗流量哦~";
            if (!isForce)
            {
                // Pauses every row, then shows a two-button prompt. Confirm calls DownEvent and
                // cancel calls CancelDownEvent.
                List<DownResInfo> levelInfos = new List<DownResInfo>(LevelInfoList.Values);
                for (int i = 0; i < levelInfos.Count; i++)
                {
                    levelInfos[i].PauseDownload();
                }
                CueWindow.GetInit().Open("您现在处于运营商流量环境，下载需要消耗流量,是否需继续下载？", E_CueType.TwoButton, DownEvent, CancelDownEvent, "确定", "取消");
            }
        }
    }

    private void DownEvent()
    {
        isForce = true;
        // Resumes every row paused by CheckNet.
        List<DownResInfo> levelInfos = new List<DownResInfo>(LevelInfoList.Values);
        for (int i = 0; i < levelInfos.Count; i++)
        {
            levelInfos[i].ReStartDownload();
        }
    }

    private void CancelDownEvent()
    {
        // Also sets isForce, so after a cancel the repeating check still shows the red tip but
        // never prompts again.
        isForce = true;
        List<DownResInfo> levelInfos = new List<DownResInfo>(LevelInfoList.Values);
        for (int i = 0; i < levelInfos.Count; i++)
        {
            levelInfos[i].StopDownload();
        }

    }

    /// <summary>
    /// 外部调用 打开面板
    /// </summary>
    public void Open(string levelName="")
    {
        // Slides Obj to its local origin over 0.5 seconds and calls UpdateTable on this object
        // when the slide completes.
        iTween.MoveTo(Obj, iTween.Hash("position", Vector3.zero, "easetype", iTween.EaseType.spring, "time", 0.5f, "islocal", true, "oncomplete", "UpdateTable", "oncompletetarget", gameObject));
        if (!isInit)
        {
            isInit = true;
            // Started by name with a single argument, so levelName reaches IE_GetTxt as its
            // parameter.
            StartCoroutine("IE_GetTxt", levelName);
        }
        else
        {
            // Does nothing if no row exists for levelName, including the default empty name.
            StartDownLoad(levelName);
        }

        if (!isCheckNet)
        {
            // The first check runs after one second and then every second. Closing the panel does
            // not cancel it.
            InvokeRepeating("CheckNet", 1, 1);
            isCheckNet = true;
        }


    }

    /// <summary>
    /// 添加关卡下载界面
    /// </summary>
    /// <param name="name"></param>
    public void AddLevelInfo(string name, DownResInfo info)
    {
        // A duplicate name is ignored, so the first row registered under a name is kept.
        if (!LevelInfoList.ContainsKey(name))
        {
            LevelInfoList.Add(name, info);
        }
    }

    /// <summary>
    /// 删除一个关卡
    /// </summary>
    /// <param name="name"></param>
    public void DeleteLevelInfo(string name)
    {

        // Relays the table after half a second. If a level name from the first Open is still
        // pending, LateStart starts it after the same delay.
        LevelInfoList.Remove(name);
        Invoke("UpdateTable", 0.5f);
        if (tempName != string.Empty)
        {
            Invoke("LateStart", 0.5f);
        }
    }

    /// <summary>
    /// 开始下载
    /// </summary>
    public void StartDownLoad(string name)
    {
        // Unknown names are a no-op.
        if (LevelInfoList.ContainsKey(name))
        {
            LevelInfoList[name].StartDownload();
        }
        
    }

    private void LateStart()
    {
        StartDownLoad(tempName);
        // Cleared so that later row deletions do not restart the same level.
        tempName = string.Empty;
    }

    public void UpdateTable()
    {
        if (curTable)
        {
            curTable.Reposition();
        }
    }

    private void CloseEvent(object obj)
    {
        // Slides the panel off to local x = -1000. The rows and the repeating network check are
        // left running.
        iTween.MoveTo(Obj, iTween.Hash("position", new Vector3(-1000, 0, 0), "easetype", iTween.EaseType.spring, "time", 0.5f, "islocal", true));
    }
}
