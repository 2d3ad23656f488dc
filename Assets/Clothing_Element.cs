/*
 * Shows one row of the dressing-room clothes list and lets a click put an item on or take it off.
 * The worn mark compares the item's part slot in GameData.m_Avt with the row's id. A click changes
 * that look, either directly or through the player's girl, and then tells every sibling row to
 * recheck its mark. Presses and drags are passed on to the window and to the scroll list.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 试衣间时装列表的一行:图标、名字、星级、是否穿着。点一下穿上或脱下,按住显示时装说明。
/// </summary>
public class Clothing_Element : MonoBehaviour
{
    public GameObject m_Index_Label;
    public GameObject m_IconObj;
    public GameObject m_Label_Name;
    public GameObject m_ChangeIcon;     // 可换装标记
    public GameObject m_WearMark;       // 穿着中
    public List<GameObject> m_Lv_List = new List<GameObject>();

    private int m_nID = 0;

    // 来源的文字在语言表 50420 起
    public static string GetAttireOrigin(EGameClothOrigin eOrigin)
    {
        // Origin texts follow one another from 50420; for example, origin 3 reads entry 50423.
        return Singleton<LanguageHelper>.InStance().FindLanguage(50420 + (int)eOrigin);
    }

    void SetIndex(int nIndex)
    {
        m_Index_Label.GetComponent<UILabel>().text = string.Format("{0}", nIndex);
    }

    void SetClothingData(AttireTle tle)
    {
        m_nID = tle.nItemID;
        m_IconObj.GetComponent<UITexture>().mainTexture = null;
        DownloadManager.GetInit().LoadTexture(m_nID, delegate(Texture pic) {
            m_IconObj.GetComponent<UITexture>().mainTexture = pic;
        });
        m_Label_Name.GetComponent<UILabel>().text = tle.strName;
        for (int i = 0; i < m_Lv_List.Count; i++)
            m_Lv_List[i].SetActive((i + 1) == tle.nLv);
        // The change mark is hidden again on each fill and only ShowChangeIcon turns it on.
        m_ChangeIcon.SetActive(false);
        RefreshWear();
    }

    void ShowChangeIcon()
    {
        m_ChangeIcon.SetActive(true);
    }

    void RefreshWear()
    {
        m_WearMark.SetActive(GameData.GetAvtPart(GameData.m_Avt, (AttireTle.EAvtPart)(m_nID / 1000)) == m_nID);
    }

    //穿上或脱下(已穿着的再点一次),同部位的其他行一起刷新
    void OnClick()
    {
        AttireTle.EAvtPart part = (AttireTle.EAvtPart)(m_nID / 1000);
        // Clicking a worn item sets its part to 0; otherwise the girl puts it on, replacing
        // whatever that part held.
        if (GameData.GetAvtPart(GameData.m_Avt, part) == m_nID)
            GameData.ModifyAvtInfo(part, 0);
        else
            Base.GetInit().m_Girl.SendMessage("SetAttireID", m_nID, SendMessageOptions.RequireReceiver);
        // Every row under the same parent rechecks its mark, so the item that was replaced loses
        // its mark too.
        transform.parent.BroadcastMessage("RefreshWear", SendMessageOptions.DontRequireReceiver);
    }

    void OnPress(bool isDown)
    {
        // A press-down asks the dressing window for the item's details; a release goes up the
        // hierarchy as PressEvent(false).
        if (isDown)
            Base.GetInit().GetWindow("Panel-ChangeClothing").SendMessage("PressOne", m_nID, SendMessageOptions.RequireReceiver);
        else
            SendMessageUpwards("PressEvent", false, SendMessageOptions.DontRequireReceiver);
    }

    void OnDrag(Vector2 delta)
    {
        SendMessageUpwards("DragEvent", delta, SendMessageOptions.DontRequireReceiver);
    }
}
