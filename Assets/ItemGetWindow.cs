using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The "item got" popup that GameData.ShowItemGet opens: each item got, one after another; OK shows
/// the next one, or closes the popup after the last.
/// </summary>
public class ItemGetWindow : MonoBehaviour
{
    public Item_Element m_Item;
    public GameObject m_Button_OK;

    private Queue<ItemDesc> m_Items = new Queue<ItemDesc>();

    void Awake()
    {
        UIEventListener.Get(m_Button_OK).onClick = OnOK;
    }

    void AddItem(ItemDesc item)
    {
        m_Items.Enqueue(item);
        // 第一个物品立刻显示,其余等待 OK
        if (m_Items.Count == 1)
        {
            m_Item.SetData(item);
        }
    }

    void OnOK(GameObject go)
    {
        if (m_Items.Count > 0)
        {
            m_Items.Dequeue();
        }
        if (m_Items.Count > 0)
        {
            m_Item.SetData(m_Items.Peek());
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
