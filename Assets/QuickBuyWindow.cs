using UnityEngine;

/// <summary>
/// Quick buying of the platform-paid goods: finds a goods' pay info in the store's content.
/// </summary>
public class QuickBuyWindow : MonoBehaviour
{
    // 按商品 id 找平台支付信息,没有时为 null
    public static RMBGoodsCtx GetPayInfo(int id)
    {
        foreach (RMBGoodsCtx ctx in Singleton<StoreHelper>.InStance().mStorePay)
        {
            if (ctx.id == id)
                return ctx;
        }
        return null;
    }
}
