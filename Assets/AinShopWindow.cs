using UnityEngine;

/// <summary>
/// My shop (Panel-AinShop), reached from the world map: the way to the sale slots, the daily clearance-sale
/// mission and back to the map.
/// </summary>
public class AinShopWindow : MonoBehaviour
{
    // 每次回到店里都会收到 Reset,没有要刷新的内容
    void Reset()
    {
    }

    void OpenCheckWindow()
    {
        Base.GetInit().GetWindow("Panel-CheckWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-CheckWindow").SendMessage("Reset", true, SendMessageOptions.RequireReceiver);
    }

    // 每次打开都重新向服务器要清仓目标
    void OpenSaleTarget()
    {
        Base.GetInit().DeleteWindow("Panel-SaleTargetWindow");
        Base.GetInit().GetWindow("Panel-SaleTargetWindow").SetActive(true);
    }

    void ToWorldMap()
    {
        gameObject.SetActive(false);
        Base.GetInit().GetScene("AinShop-Scene").SetActive(false);

        Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-WorldMapWindow").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);

        Base.GetInit().SendMessage("ChangeLevel", SendMessageOptions.DontRequireReceiver);
    }
}
