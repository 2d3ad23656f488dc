/*
 * Fills the background-purchase window with a fixed list of three price options each time it is
 * enabled, binding each option to a BuyAttireBG_Element in m_ElementList.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuyAttireBG : MonoBehaviour
{
 	public List<GameObject> m_ElementList = new List<GameObject>();
 	
 	// Use this for initialization
 	void Start()
 	{
 	}
 	
 	// Update is called once per frame
 	void Update()
 	{
 		
 	}

 	void OnEnable()
 	{
		List<AttireBgPrice> pList = new List<AttireBgPrice>();
		AttireBgPrice temp0 = new AttireBgPrice();
		temp0.nBG_ID = 1;
		temp0.nPriceIndex = 0;
		temp0.ePriceType = EGameItemType.EITEM_TYPE_MONEY;
		temp0.nPrice = 1000;
		temp0.nDays = 7;
		
		AttireBgPrice temp1 = new AttireBgPrice();
		temp1.nBG_ID = 2;
		temp1.nPriceIndex = 1;
		temp1.ePriceType = EGameItemType.EITEM_TYPE_MONEY;
		temp1.nPrice = 2000;
		temp1.nDays = 30;
		
		AttireBgPrice temp2 = new AttireBgPrice();
		temp2.nBG_ID = 3;
		temp2.nPriceIndex = 2;
		temp2.ePriceType = EGameItemType.EITEM_TYPE_GEM;
		temp2.nPrice = 200;
		temp2.nDays = 180;
		
		pList.Add(temp0);
		pList.Add(temp1);
		pList.Add(temp2);
		
 		// Elements beyond the option count are hidden. For example, with five elements the last
 		// two are hidden, and with two elements only the first two options show. Each shown
 		// element needs a BuyAttireBG_Element component.
 		for (int i = 0; i < m_ElementList.Count; ++i)
 		{
  			if (i >= pList.Count)
  			{
   				m_ElementList[i].SetActive(false);
  			}
  			else
  			{
   				m_ElementList[i].SetActive(true);
   				m_ElementList[i].GetComponent<BuyAttireBG_Element>().SetData(pList[i]);
  			}
 		}
 	}

 	void Close()
 	{
        Base.GetInit().DeleteWindow("Panel-BuyAttireBG");
 	}

	/// <summary>
	/// One purchase option: the background id, its slot index, whether it is priced in money or
	/// gems, the amount, and the days of use.
	/// </summary>
	public struct AttireBgPrice
	{
		public int nBG_ID;
		public int nPriceIndex;
		public EGameItemType ePriceType;
		public int nPrice;
		public int nDays;
	}
}
