/*
 * Fills one prize tile from an ItemDesc: a name chosen by item type and a count taken from one
 * half of param, shown as "name xcount". For currency and power the count is the high half. For
 * materials and clothes the high half is the id looked up in the tables and the low half is the
 * count. Only clothes get an icon, delivered through a DownloadManager callback.
 */
using UnityEngine;

/// <summary>
/// One item shown as a prize: its icon (clothes only) and "name xcount".
/// </summary>
public class Item_Element : MonoBehaviour
{
    public GameObject m_IconObj;
    public UILabel m_Label_Name;

    public void SetData(ItemDesc item)
    {
        string strName = string.Empty;
        // Default count for money, gems and power, e.g. a money item with param (10 << 16) | 3
        // shows x10; an unlisted type keeps this count with an empty name.
        int nNum = item.GetHLex();
        // Cleared first so a reused tile never keeps the previous clothes icon.
        m_IconObj.GetComponent<UITexture>().mainTexture = null;
        switch ((EGameItemType)item.type)
        {
            case EGameItemType.EITEM_TYPE_MONEY:
                strName = "金币";
                break;
            case EGameItemType.EITEM_TYPE_GEM:
                strName = "钻石";
                break;
            case EGameItemType.EITEM_TYPE_POWER:
                strName = "体力";
                break;
            case EGameItemType.EITEM_TYPE_POWERLIMIT:
                strName = "体力上限";
                break;
            case EGameItemType.EITEM_TYPE_MATERIAL:
                // 材料与时装:高位是 id,低位是数量
                MaterialTle material = Singleton<MaterialTleHelper>.InStance().FindMaterialTle(item.GetHLex());
                strName = material != null ? material.strName : string.Empty;
                nNum = item.GetLLex();
                break;
            case EGameItemType.EITEM_TYPE_ATTIRE:
                AttireTle attire = Singleton<AttireTleHelper>.InStance().FindAttireTle(item.GetHLex());
                strName = attire != null ? attire.strName : string.Empty;
                nNum = item.GetLLex();
                DownloadManager.GetInit().LoadTexture(item.GetHLex(), delegate(Texture pic)
                {
                    m_IconObj.GetComponent<UITexture>().mainTexture = pic;
                });
                break;
        }
        m_Label_Name.text = string.Format("{0} x{1}", strName, nNum);
    }
}
