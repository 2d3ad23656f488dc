/*
 * Lists the clothes the player holds, for one part or for all of them, as rows of a sale-slot
 * picker. Fill walks the parts in enum order, keeps held items that have a table row, shows one
 * row per id and hides the rest. The id list it returns stays parallel to the rows, so a click on
 * a row maps back to its id. The chosen item and slot index go to the confirm window; Back reopens
 * the shop, its scene and the slot window.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The outfit picker for a sale slot of my shop (Panel-ClothingList): the clothes held of a part
/// (every part for AVTMAX); a click opens the sale confirm for the slot, Back returns to the slots.
/// </summary>
public class ClothingList : MonoBehaviour
{
    public List<GameObject> m_ElementList = new List<GameObject>();

    private List<int> m_Data = new List<int>();
    private int m_nCheckIndex = 0;

    void Reset(AttireTle.EAvtPart ePart)
    {
        // The saved order must match the rows so that SelectOne can index it.
        m_Data = Fill(m_ElementList, ePart);
    }

    // 把拥有的时装列到各行上(衣橱窗口也用它),返回各行的时装 id
    public static List<int> Fill(List<GameObject> elements, AttireTle.EAvtPart ePart)
    {
        List<int> data = new List<int>();
        for (AttireTle.EAvtPart part = AttireTle.EAvtPart.HAIRBACK; part < AttireTle.EAvtPart.AVTMAX; part++)
        {
            // AVTMAX stands for every part; any other value keeps just that part.
            if (ePart != AttireTle.EAvtPart.AVTMAX && ePart != part)
            {
                continue;
            }
            // 只列出拥有的、服装表里有的时装(材料的 id 也在 0 段,表里查不到)
            foreach (AttireInst inst in Singleton<AttrireDepotHelper>.InStance().FindAttireTypeDepot(part))
            {
                // Items with zero count are left out.
                if (inst.nNum > 0 && Singleton<AttireTleHelper>.InStance().FindAttireTle(inst.nID) != null)
                {
                    data.Add(inst.nID);
                }
            }
        }

        // More ids than rows leaves the extra ids unshown; for example, with 8 rows and 10 ids,
        // ids 9 and 10 have no row.
        for (int i = 0; i < elements.Count; i++)
        {
            if (i >= data.Count)
            {
                elements[i].SetActive(false);
                continue;
            }
            elements[i].SetActive(true);
            elements[i].SendMessage("SetAttireID", data[i], SendMessageOptions.RequireReceiver);
        }
        return data;
    }

    void SetCheckIndex(int nIndex)
    {
        m_nCheckIndex = nIndex;
    }

    void SelectOne(GameObject go)
    {
        // The row's position gives the id; a clicked object that is not in the list gives -1 and
        // fails here.
        int nID = m_Data[m_ElementList.IndexOf(go)];
        Base.GetInit().GetWindow("Panel-CheckConfirm").SetActive(true);
        Base.GetInit().GetWindow("Panel-CheckConfirm").SendMessage("Reset", nID, SendMessageOptions.RequireReceiver);
        // The item is sent before the slot index, and each needs a receiver on the confirm window
        // or Unity logs an error.
        Base.GetInit().GetWindow("Panel-CheckConfirm").SendMessage("SetCheckIndex", m_nCheckIndex, SendMessageOptions.RequireReceiver);
    }

    void Back()
    {
        gameObject.SetActive(false);
        Base.GetInit().GetWindow("Panel-AinShop").SetActive(true);
        Base.GetInit().GetWindow("Panel-AinShop").SendMessage("Reset", SendMessageOptions.RequireReceiver);
        Base.GetInit().GetScene("AinShop-Scene").SetActive(true);
        Base.GetInit().GetScene("AinShop-Scene").SendMessage("Reset", SendMessageOptions.RequireReceiver);
        Base.GetInit().GetWindow("Panel-CheckWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-CheckWindow").SendMessage("Reset", false, SendMessageOptions.RequireReceiver);
    }
}
