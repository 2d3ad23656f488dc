using UnityEngine;

/// <summary>
/// My shop (Panel-AinShop), reached from the world map: the player's gold and gems, and the way to the
/// sale slots, the daily clearance-sale mission and back to the map.
/// </summary>
public class AinShopWindow : MonoBehaviour
{
    public UILabel m_Label_Money;
    public UILabel m_Label_Gem;

    void Reset()
    {
        m_Label_Money.text = Singleton<PlayerHelper>.InStance().GetMoney().ToString();
        m_Label_Gem.text = Singleton<PlayerHelper>.InStance().GetGem().ToString();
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
