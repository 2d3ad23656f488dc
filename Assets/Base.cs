using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The root of the first scene (the object tagged "UI"): opens the start window, and creates every window
/// from its view in Resources once, under itself, handing back the same object until it is deleted.
/// </summary>
public class Base : MonoBehaviour
{
    private static Base pInit = null;
    private Dictionary<string, GameObject> m_Windows = new Dictionary<string, GameObject>();

    public static Base GetInit()
    {
        return pInit;
    }

    // 玩家的女孩(ClothingManager),由 Resources 里的 Girl 视图建立,平时隐藏
    public GameObject m_Girl;

    // 主题赛:今日主题编号(服务器给出),当前进行到第几关(从 0 起)
    public List<int> m_Theme_ID_Cache = new List<int>();
    public int m_nTheme_Progress = 0;

    void Awake()
    {
        pInit = this;
        //好友聊天轮询挂在常驻的根上,地图和好友窗口都用它
        gameObject.AddComponent<FriendChatManager>();
        m_Girl = GetWindow("Girl");
        m_Girl.SetActive(false);
    }

    void Start()
    {
        GetWindow("Panel-StartWindow");
    }

    public GameObject GetWindow(string name)
    {
        GameObject window;
        if (m_Windows.TryGetValue(name, out window) && window != null)
            return window;
        GameObject prefab = Resources.Load(name) as GameObject;
        if (prefab == null)
        {
            DebugLogManager.LogError("没有找到窗口:" + name);
            return null;
        }
        window = (GameObject)Instantiate(prefab);
        window.name = name;
        window.transform.parent = transform;
        m_Windows[name] = window;
        return window;
    }

    // 场景(如 AinShop-Scene)同窗口一样由 Resources 里的同名视图建立
    public GameObject GetScene(string name)
    {
        return GetWindow(name);
    }

    //世界地图的关卡场景(地图上的女孩),回到地图或换地图时重建
    void ChangeLevel()
    {
        DeleteLevel();
        GetScene("Level-WorldMap").SetActive(true);
        GetScene("Level-WorldMap").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
        //本地图的宝箱
        GetWindow("Panel-MissionMapWindow").SetActive(true);
        GetWindow("Panel-MissionMapWindow").GetComponent<MissionMapWindow>().RefreshBox();
    }

    //离开世界地图时删除关卡场景
    void DeleteLevel()
    {
        DeleteWindow("Level-WorldMap");
        DeleteWindow("Panel-MissionMapWindow");
    }

    public void DeleteWindow(string name)
    {
        GameObject window;
        if (m_Windows.TryGetValue(name, out window))
        {
            m_Windows.Remove(name);
            if (window != null)
                Destroy(window);
        }
    }
}
