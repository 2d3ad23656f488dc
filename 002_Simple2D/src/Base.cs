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

    void Awake()
    {
        pInit = this;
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
