using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The mall: Reset(EUI_Type.Mall_*) shows the page asked for, PayEvent the gem-pay page (PayGemWindow);
/// Close goes back to the world map.
/// </summary>
public class MallWindow : MonoBehaviour
{
    // 推荐、购买、兑换、礼包,依 EUI_Type.Mall_Commend 起的顺序
    public List<GameObject> m_PageList = new List<GameObject>();
    public GameObject m_PayGem_Obj;

    void Reset(EUI_Type type)
    {
        for (int i = 0; i < m_PageList.Count; i++)
            m_PageList[i].SetActive(i == type - EUI_Type.Mall_Commend);
        m_PayGem_Obj.SetActive(false);
    }

    void PayEvent()
    {
        for (int i = 0; i < m_PageList.Count; i++)
            m_PageList[i].SetActive(false);
        m_PayGem_Obj.SetActive(true);
    }

    void Close()
    {
        gameObject.SetActive(false);
        Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-WorldMapWindow").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().SendMessage("ChangeLevel", SendMessageOptions.DontRequireReceiver);
    }
}
