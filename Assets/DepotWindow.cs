/*
 * Lists the owned costumes of one part and turns a pick into a magic request. ClothingList.Fill
 * fills the prebuilt rows and returns the costume id behind each row, and m_Data keeps those ids
 * in row order. SetSource and Reset arrive as messages before the window is used. SelectOne maps a
 * clicked row back to its id and hands it to the magic window. Back returns to the dressing room
 * when the source is 3, and to the world map otherwise.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 时装柜窗口。试衣间与世界地图打开它时先设定来源与要显示的部位;列出拥有的时装,选中一件就对它施展魔法,
/// 返回回到来源(2 世界地图,3 试衣间)。
/// </summary>
public class DepotWindow : MonoBehaviour
{
    public int m_nItemType = 0;
    // AVTMAX 列出全部部位
    public AttireTle.EAvtPart m_ePart = AttireTle.EAvtPart.AVTMAX;

    public List<GameObject> m_ElementList = new List<GameObject>();

    private int m_nSource = 0;
    private List<int> m_Data = new List<int>();

    // 一个部位最多能列出的时装数,时装列表按此预先建好行
    public static int GetElementMax()
    {
        return 60;
    }

    void SetSource(int nSource)
    {
        m_nSource = nSource;
    }

    // AVTMAX 沿用先前设定的部位
    void Reset(AttireTle.EAvtPart ePart)
    {
        if (ePart != AttireTle.EAvtPart.AVTMAX)
        {
            m_ePart = ePart;
        }
        m_Data = ClothingList.Fill(m_ElementList, m_ePart);
    }

    void SelectOne(GameObject go)
    {
        // m_Data is in the same order as the rows Fill filled, so the clicked row's index also
        // indexes its id.
        int nID = m_Data[m_ElementList.IndexOf(go)];
        gameObject.SetActive(false);
        Base.GetInit().GetWindow("Panel-AttireMagicWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-AttireMagicWindow").SendMessage("Reset", SendMessageOptions.RequireReceiver);
        Base.GetInit().GetWindow("Panel-AttireMagicWindow").SendMessage("SetSrcClothingID", (uint)nID, SendMessageOptions.RequireReceiver);
    }

    void Back()
    {
        gameObject.SetActive(false);
        // Any other source, including the initial 0, falls through to the world map.
        if (m_nSource == 3)
        {
            Base.GetInit().m_Girl.SetActive(true);
            Base.GetInit().GetWindow("Panel-ChangeClothing").SetActive(true);
            return;
        }
        Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-WorldMapWindow").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().SendMessage("ChangeLevel", SendMessageOptions.DontRequireReceiver);
    }
}
