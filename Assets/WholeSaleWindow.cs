/*
 * Drives a group-buy window. OnEnable fills the title and region labels, looks up the
 * EActivity_BeautyGroup activity for the countdown, and lays out goods from GroupBuyHelper.mGoods
 * into the m_ElementList slots. Update redraws the countdown every frame from the stored
 * activity's end time. If no goods are cached, OnEnable asks the server and lays the goods out
 * again when the reply arrives. Close hides and deletes the window by name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class WholeSaleWindow:MonoBehaviour
{
    public GameObject m_Label_Title;

    public GameObject m_Label_CountDown;
    public GameObject m_Label_Region_1;
    public GameObject m_Label_Region_2;
    public List<GameObject> m_ElementList = new List<GameObject>();

	/// <summary>
	/// OnEnable replaces this with the lookup result, which can be null, and ShowCountDown then
	/// shows an empty label.
	/// </summary>
	private ActivityCtx   m_Data= new ActivityCtx();
    
	// Use this for initialization
	void Start () {       
	}
	
	// Update is called once per frame
	void Update () {
		
	    ShowCountDown();
	}

    void ShowCountDown()
    {
        string showTime = string.Empty;

        if(m_Data == null){}
        else{

        // Days holds whole days, so Hours stays between 0 and 23, and after the end every field
        // reads 0.
        TimeSpan Countdown = m_Data.end.Subtract(DateTime.Now);
        // After the end the countdown stays at zero.
        if(Countdown < TimeSpan.Zero)
        {
            Countdown = TimeSpan.Zero;
        }
        // The text pieces come from language ids 50296 to 50300 and sit around the day, hour,
        // minute and second counts.
        showTime += Singleton<LanguageHelper>.InStance().FindLanguage(50296);
        //天 
        showTime += string.Format("{0}",Countdown.Days);
        showTime += Singleton<LanguageHelper>.InStance().FindLanguage(50297);
        //时
        showTime += string.Format("{0}",Countdown.Hours);
        showTime += Singleton<LanguageHelper>.InStance().FindLanguage(50298);
        //分
        showTime += string.Format("{0}",Countdown.Minutes);
        showTime += Singleton<LanguageHelper>.InStance().FindLanguage(50299);
        //秒
        showTime += string.Format("{0}",Countdown.Seconds);
        showTime += Singleton<LanguageHelper>.InStance().FindLanguage(50300);

        }
        m_Label_CountDown.GetComponent<UILabel>().text = showTime;  
    }

    void OnEnable()
    {
        m_Label_Title.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50301);
        m_Label_Region_1.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50302);
        m_Label_Region_2.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50303);
        //请求时间
        m_Data = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_BeautyGroup);
    
        // Only an empty cache triggers a request; otherwise the cached goods are shown without a
        // refetch.
        if(Singleton<GroupBuyHelper>.InStance().mGoods.Count == 0)
        {   
        //请求数据
        Singleton<GroupBuyHelper>.InStance().OnAskGroupBuyContent((JObject resp)=>{
            
            RefreshElement();
        });
        }
        // Runs at once whether or not a request was sent, so all slots are hidden while nothing is
        // cached.
        RefreshElement();
    }

    void RefreshElement()
    {
        // Region 1 goods come first and region 2 after, each in mGoods order; goods of other
        // regions are never shown.
        List<GroupGoods> temp = new List<GroupGoods>();

        for(int i=0;i<Singleton<GroupBuyHelper>.InStance().mGoods.Count;i++)
        {
            if(Singleton<GroupBuyHelper>.InStance().mGoods[i].region == 1)
                temp.Add(Singleton<GroupBuyHelper>.InStance().mGoods[i]);
        }
        
        for(int i=0;i<Singleton<GroupBuyHelper>.InStance().mGoods.Count;i++)
        {
            if(Singleton<GroupBuyHelper>.InStance().mGoods[i].region == 2)
                temp.Add(Singleton<GroupBuyHelper>.InStance().mGoods[i]);
        }
        
        for(int i=0;i<m_ElementList.Count;i++)
        {
            // Slots beyond the goods are hidden, and goods beyond the slots are dropped.
            if(i >= temp.Count)
            {
                m_ElementList[i].SetActive(false);
            }
            else
            {
                m_ElementList[i].SetActive(true);
                // SetData goes by message, so a slot with no receiver is activated but left
                // unfilled.
                m_ElementList[i].SendMessage("SetData",temp[i],SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    
    void Close()
    {          
        // Finds the window by its fixed name rather than through this object.
        Base.GetInit().GetWindow("Panel-WholeSaleWindow").SetActive(false);
        Base.GetInit().DeleteWindow("Panel-WholeSaleWindow");
    }
}
