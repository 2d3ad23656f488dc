/*
 * Shows up to one VIP discount coupon per toggle, pairing toggle i with gift i from
 * VipInfoHelper's gift table and with the timer named "VIPDiscount_"+i. Start registers one
 * countdown per gift, and only the first timer calls UpdateText, which rewrites every label and
 * enables each toggle's button. Update enables Use only while some toggle is on. UseEvent sends
 * the chosen gift's id to the depot window and then hides the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class VIPDiscountEvent : MonoBehaviour {

	public UIButton Btn_Close;
	public UIButton Btn_Use;

	public List<UIToggle> toggleList = new List<UIToggle>() ;

	/// <summary>
	/// Set after the first timer is registered, so only one timer's callback refreshes all labels.
	/// </summary>
	private bool isSet = false;
	
	void Start () 
	{
		Btn_Close.SetClickEvent(CloseEvent, string.Empty);
		Btn_Use.SetClickEvent(UseEvent, string.Empty);

		List<VipInfoHelper.VipGift> gifts = new List<VipInfoHelper.VipGift>() ;
		gifts = new List<VipInfoHelper.VipGift>(Singleton<VipInfoHelper>.InStance().mVipGiftInfo.Values) ;

		for(int i= 0 ; i < toggleList.Count ; i++)
		{
			if(i < gifts.Count)
			{
				VipInfoHelper.VipGift gift = gifts[i] ;
				if(!isSet)
				{
					isSet = true ;
					TimerManager.GetInit().AddOnTimer("VIPDiscount_"+i,gift.day,UpdateText) ;
				}
				else
				{
					TimerManager.GetInit().AddOnTimer("VIPDiscount_"+i,gift.day,null) ;
				}
			}
		}
	}

	void OnEnable()
	{
		for(int i= 0 ; i < toggleList.Count ; i++)
		{
			// Clears every toggle so no coupon stays selected when the panel is shown again.
			toggleList[i].Set(false) ;
		}
	}

	void UpdateText()
	{
		List<VipInfoHelper.VipGift> gifts = new List<VipInfoHelper.VipGift>() ;
		gifts = new List<VipInfoHelper.VipGift>(Singleton<VipInfoHelper>.InStance().mVipGiftInfo.Values) ;

		for(int i= 0 ; i < toggleList.Count ; i++)
		{
			if(i < gifts.Count)
			{
				toggleList[i].gameObject.SetActive(true) ;
				UILabel giftText = toggleList[i].GetComponentInChildren<UILabel>() ;
				VipInfoHelper.VipGift gift = gifts[i] ;
				
				if(giftText != null)
				{
					string text = "" ;
					text += gift.sale + "折券    " + GetRemainTime(TimerManager.GetInit().GetTimerVal("VIPDiscount_"+i)) ;

					// Below the gift's VIP level, only the level requirement is shown. Otherwise
					// use 0 counts down to when the coupon becomes usable and keeps it disabled,
					// and any other value counts down to expiry.
					if(Singleton<PlayerHelper>.InStance().mVipLev >= gift.viplv)
					{
						if(gift.use == 0)
						{
							text += "后可用" ;
							toggleList[i].GetComponent<UIButton>().isEnabled = false ;
						}
						else
						{
							text += "后失效" ;
							toggleList[i].GetComponent<UIButton>().isEnabled = true ;
						}
					}
					else
					{
						text = "VIP"+gift.viplv+"及以上可用"  ;
						toggleList[i].GetComponent<UIButton>().isEnabled = false ;
					}

					giftText.text = text ;
				}
			}
			else
			{
				// Toggles beyond the number of gifts are hidden.
				toggleList[i].gameObject.SetActive(false) ;
			}
		}
	}

	void Update () 
	{

		int index = -1 ;

		// If several toggles are on, the last one wins; index stays -1 when none is.
		for(int i = 0 ; i < toggleList.Count ; i++)
		{
			if(toggleList[i].value == true)
			{
				index = i ;
			}
		}

		if(index >= 0)
		{
			Btn_Use.isEnabled = true ;
		}
		else
		{
			Btn_Use.isEnabled = false ;
		}
	}

	void CloseEvent(object obj)
	{
		this.gameObject.SetActive(false) ;
	}

	void UseEvent(object obj)
	{
		int index = -1 ;
		
		for(int i = 0 ; i < toggleList.Count ; i++)
		{
			if(toggleList[i].value == true)
			{
				index = i ;
			}
		}
		
		if(index >= 0)
		{
			List<VipInfoHelper.VipGift> gifts = new List<VipInfoHelper.VipGift>() ;
			gifts = new List<VipInfoHelper.VipGift>(Singleton<VipInfoHelper>.InStance().mVipGiftInfo.Values) ;
			// The toggle index selects from a freshly built list, so this relies on the gift
			// values keeping the same order.
			int id = gifts[index].id;
			Base.GetInit().GetWindow("Panel-DepotWindow").SendMessage("VipBuy", id, SendMessageOptions.DontRequireReceiver);
			this.gameObject.SetActive(false) ;
		}
		else
		{
			CueWindow.GetInit().Open("选择一个折扣券才能购买哦~",E_CueType.OneButton,null,null,"确定","取消",null) ;
		}
	}

	/// <summary>
	/// Splits seconds into zero-padded hours, minutes and seconds with a trailing space, e.g. 3725
	/// gives 1 hour, 125 left, 2 minutes, 5 seconds, "01:02:05 ".
	/// </summary>
	string GetRemainTime(int val)
	{
		string returnStr = "" ;
		int remainTime = val ;
		int m_hour,m_minute,m_second ;

		m_hour = remainTime/3600 ;
		remainTime = remainTime%3600 ;
		if(m_hour < 10)
		{
			returnStr = "0"+m_hour+":" ;
		}
		else
		{
			returnStr = m_hour+":" ;
		}
		
		
		m_minute = remainTime / 60 ;
		remainTime = remainTime % 60 ;
		if(m_minute < 10)
		{
			returnStr += "0"+m_minute+":" ;
		}
		else
		{
			returnStr += m_minute+":" ;
		}
		
		
		m_second = remainTime ;
		if(m_second < 10)
		{
			returnStr += "0"+m_second+" " ;
		}
		else
		{
			returnStr += m_second+" " ;
		}

		return returnStr ;
	}

}
