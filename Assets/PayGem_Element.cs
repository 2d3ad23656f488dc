using UnityEngine;

/// <summary>
/// One gem goods (or month card) in the gem shop: its name, gems and price; buying pays on the platform.
/// </summary>
public class PayGem_Element : MonoBehaviour
{
    public UILabel m_Label_Name;
    public UILabel m_Label_Gem;
    public UILabel m_Label_Price;

    private RMBGoodsCtx m_Data = null;

    void SetData(RMBGoodsCtx data)
    {
        m_Data = data;
        m_Label_Name.text = data.name;
        m_Label_Gem.text = string.Format("{0}", data.gem);
        m_Label_Price.text = string.Format("￥{0}", data.price);
    }

    void Buy()
    {
        if (m_Data != null)
            ShareManager.GetInit().Pay_360(m_Data.price, m_Data.id, 1);
    }
}
