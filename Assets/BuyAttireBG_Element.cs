/*
 * Shows one purchase option, with the duration in days and the price in either the gold or the gem
 * label, chosen by the option's price type.
 */
using UnityEngine;

public class BuyAttireBG_Element : MonoBehaviour
{
 	public UILabel m_Label_Time;
 	public GameObject m_Label_Price_Gold;
 	public GameObject m_Label_Price_Gem;
 	public UILabel m_Label_Buy;
 	BuyAttireBG.AttireBgPrice m_Data = new BuyAttireBG.AttireBgPrice();

 	// Use this for initialization
 	void Start()
 	{
        m_Label_Buy.text = "购买";
 	}
 	
 	// Update is called once per frame
 	void Update()
 	{
 	}

 	public void SetData(BuyAttireBG.AttireBgPrice data)
 	{
  		m_Data = data;

  		// For example, nDays 30 shows 30 followed by the day suffix.
  		m_Label_Time.text = string.Format("{0}", m_Data.nDays);
  		m_Label_Time.text += "天";

  		// Both price labels are hidden first, so a price type other than money or gem leaves no
  		// price visible.
  		m_Label_Price_Gold.SetActive(false);
  		m_Label_Price_Gem.SetActive(false);
  		if (m_Data.ePriceType == EGameItemType.EITEM_TYPE_MONEY)
  		{
   			m_Label_Price_Gold.SetActive(true);
   			m_Label_Price_Gold.GetComponent<UILabel>().text = string.Format("{0}", m_Data.nPrice);
  		}
  		else if (m_Data.ePriceType == EGameItemType.EITEM_TYPE_GEM)
  		{
   			m_Label_Price_Gem.SetActive(true);
   			m_Label_Price_Gem.GetComponent<UILabel>().text = string.Format("{0}", m_Data.nPrice);
  		}
 	}

 	void Buy()
 	{
 	}
}
