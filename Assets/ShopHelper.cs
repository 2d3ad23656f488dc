using System;
using Newtonsoft.Json.Linq;

/// <summary>
/// My shop's online sale slots: the item and gem price in each of the six slots, kept from the
/// server's replies, and the requests that fill, put on sale and take off a slot.
/// </summary>
public class ShopHelper : Singleton<ShopHelper>
{
    // 寄售位:物品 id(0 为空)与价格,与服务器的 slots/price 同为 6 个
    public int[] mOnlineSaleItemID = new int[6];
    public int[] mOnlineSalePrize = new int[6];
    // 已收到的上架、下架回复数:其间发出的内容请求的回复可能已过时,不再覆盖寄售位
    private int mChanges;

    // 请求自己的寄售位内容
    public void OnAskOnlineShopContent(Action<JObject> callback)
    {
        CSAskOnlineWhoisInfo req = new CSAskOnlineWhoisInfo();
        req.uid = Singleton<PlayerHelper>.InStance().mUID;
        int nChanges = mChanges;
        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
        {
            if ((int)resp["result"] == (int)E_EACT.E_EACT_SUCCEED && nChanges == mChanges)
            {
                mOnlineSaleItemID = resp["slots"].ToObject<int[]>();
                mOnlineSalePrize = resp["price"].ToObject<int[]>();
            }
            callback(resp);
        });
    }

    // 上架:把时装放进第 nIndex 个寄售位,价格为钻石
    public void OnAskOnlineAddItem(int nIndex, int nItemID, int nPrice, Action<JObject> callback)
    {
        CSAskAddOnlineSale req = new CSAskAddOnlineSale();
        req.uid = Singleton<PlayerHelper>.InStance().mUID;
        req.indx = nIndex;
        req.iid = nItemID;
        req.price = nPrice;
        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
        {
            if ((int)resp["result"] == (int)E_EACT.E_EACT_SUCCEED)
            {
                mOnlineSaleItemID[(int)resp["indx"]] = (int)resp["iid"];
                mOnlineSalePrize[(int)resp["indx"]] = (int)resp["price"];
                mChanges++;
                Singleton<AttrireDepotHelper>.InStance().FillDepot((JArray)resp["depot"]);
            }
            callback(resp);
        });
    }

    // 下架:第 nIndex 个寄售位的时装回到时装柜
    public void OnAskOnlineRemoveItem(int nIndex, Action<JObject> callback)
    {
        CSAskOffOnlineSale req = new CSAskOffOnlineSale();
        req.uid = Singleton<PlayerHelper>.InStance().mUID;
        req.indx = nIndex;
        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
        {
            if ((int)resp["result"] == (int)E_EACT.E_EACT_SUCCEED)
            {
                mOnlineSaleItemID[(int)resp["indx"]] = 0;
                mOnlineSalePrize[(int)resp["indx"]] = 0;
                mChanges++;
                Singleton<AttrireDepotHelper>.InStance().FillDepot((JArray)resp["depot"]);
            }
            callback(resp);
        });
    }
}
