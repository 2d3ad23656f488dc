using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;

/// <summary>
/// My shop's room (AinShop-Scene): the clothes on sale stand on its shelves, one per sale slot.
/// </summary>
public class AinShopScene : MonoBehaviour
{
    public List<GameObject> m_ShelfList = new List<GameObject>();

    void Reset()
    {
        Singleton<ShopHelper>.InStance().OnAskOnlineShopContent((JObject resp) =>
        {
            for (int i = 0; i < m_ShelfList.Count; i++)
            {
                GameObject shelf = m_ShelfList[i];
                int nID = Singleton<ShopHelper>.InStance().mOnlineSaleItemID[i];
                shelf.GetComponent<UITexture>().mainTexture = null;
                DownloadManager.GetInit().LoadTexture(nID, delegate(Texture pic)
                {
                    shelf.GetComponent<UITexture>().mainTexture = pic;
                });
            }
        });
    }
}
