/*
 * On each enable, shows the prizes cached in LuckyRoulHelper.mClothPrizeDetailShow one per tile;
 * it hides surplus tiles and leaves out prizes beyond the tile count. It then selects the first
 * prize by its high-half id. SelectOne tells every tile the chosen id and fills the description
 * from the clothes table, else from the materials table, else leaves it empty.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The lucky draw's prize list: one tile per prize; choosing a tile marks it and shows its description.
/// </summary>
public class LuckyRoll_Preview : MonoBehaviour
{
    public List<GameObject> m_ElementList = new List<GameObject>();
    public UILabel m_Label_Desc;

    void OnEnable()
    {
        List<ItemDesc> prizes = Singleton<LuckyRoulHelper>.InStance().mClothPrizeDetailShow;
        for (int i = 0; i < m_ElementList.Count; ++i)
        {
            if (i >= prizes.Count)
            {
                m_ElementList[i].SetActive(false);
                continue;
            }
            m_ElementList[i].SetActive(true);
            m_ElementList[i].GetComponent<LuckyRoll_Element>().SetData(prizes[i]);
        }

        // Cleared first so an empty prize list shows no stale text.
        m_Label_Desc.text = string.Empty;
        if (prizes.Count > 0)
        {
            SelectOne(prizes[0].GetHLex());
        }
    }

    public void SelectOne(int nID)
    {
        for (int i = 0; i < m_ElementList.Count; ++i)
        {
            m_ElementList[i].GetComponent<LuckyRoll_Element>().SetSelectSign(nID);
        }

        // 时装显示描述,材料显示名称
        AttireTle aTle = Singleton<AttireTleHelper>.InStance().FindAttireTle(nID);
        MaterialTle mTle = Singleton<MaterialTleHelper>.InStance().FindMaterialTle(nID);
        // When an id exists in both tables, the clothes description wins.
        if (aTle != null)
            m_Label_Desc.text = aTle.strDesc;
        else if (mTle != null)
            m_Label_Desc.text = mTle.strDesc;
        else
            m_Label_Desc.text = string.Empty;
    }

    void Close()
    {
        gameObject.SetActive(false);
    }
}
