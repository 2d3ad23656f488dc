/*
 * Drives a gem investment panel where the player pays a cost for each of up to five rounds and
 * gets gems back. Start asks InvestContentHelper for the current round and its cost table and
 * fills the labels. After that, OnEnable and TouZiEvent refill the labels from the helper's m_time
 * and m_prizes. While the panel is enabled, two repeating invokes tick a countdown each second and
 * spawn scrolling messages built from a name resource and random amounts; OnDisable cancels both
 * and destroys the spawned copies.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

public class WenZhuanEvent : MonoBehaviour
{
	//对应属性
	public UIButton PlayBtn;
	public UILabel NeedGenLab;
	public UILabel GetGenLab;
	public UILabel CountLab;
	public UILabel TimeLab;

	//line
	public GameObject playerObj;
	//动画的宝石
	public GameObject GemObj;

	/// <summary>
	/// Set only by Start's successful reply. Unity runs OnEnable before Start, so on the first
	/// enable this is false and the reply fills the labels instead.
	/// </summary>
	bool isInit = false;
	/// <summary>
	/// Holds the gems from the last successful round until ShowPrizeDelay shows and clears them.
	/// </summary>
	List<ItemDesc> m_PrizeCache = new List<ItemDesc>();
	
	/// <summary>
	/// One entry per line of the PrizeNameList text resource; filled in Awake, so it is ready
	/// before PlayerList first runs a second after OnEnable.
	/// </summary>
	List<string> NameList = new List<string>();
	
	void Awake()
	{
		InitNameList();
	}
	
	// Use this for initialization
	void Start ()
	{
		//初始化 按钮响应
		PlayBtn.SetClickEvent(TouZiEvent, 0);
		
		Singleton<InvestContentHelper>.InStance().OnAskInvestContent((JObject resp)=>{
			
			// The reply carries the current round under "time" and the cost table under "prizes",
			// where each index is the cost of that round.
			int result = (int)resp["result"];
			if(result==(int)E_EACT.E_EACT_SUCCEED)
			{ 
				//消耗元宝   
				int curTimes = (int)resp["time"];
				//初始化默认消耗及领取
				if(curTimes == 5)
				{
					// At 5 rounds nothing is left to pay, and GetCurGemPrizes returns an empty
					// string for 5.
					NeedGenLab.text = "0";
					GetGenLab.text = GetCurGemPrizes(curTimes,0);
				}else{
					// Only a round from 0 to 4 matches here; any other value leaves both labels
					// unchanged.
					for(int i = 0; i < 5; ++i)
					{
						if(curTimes == i)
						{
							int needGem = (int)resp["prizes"][i];
							NeedGenLab.text = needGem.ToString();
							//领取宝石
							GetGenLab.text = GetCurGemPrizes(curTimes,needGem);
						}
					}
				}
				
				CountLab.text = string.Format("剩余召唤次数：{0}", 5-curTimes);
				
				isInit = true;
			}else{
				GameData.ShowNotice(result);				
			}
			
		});
	}

	void OnEnable()
	{
		// Hidden at each enable so the gem animation only plays when a round succeeds.
		GemObj.SetActive(false);
		
		if(isInit)
		{
			int curTimes = Singleton<InvestContentHelper>.InStance().m_time;
			// At 5 or more, m_prizes is not indexed.
			if(curTimes < 5)
			{
				NeedGenLab.text = Singleton<InvestContentHelper>.InStance().m_prizes[curTimes].ToString();
				GetGenLab.text = GetCurGemPrizes(curTimes,Singleton<InvestContentHelper>.InStance().m_prizes[curTimes]);
			}else{
				NeedGenLab.text = "0";
				GetGenLab.text = GetCurGemPrizes(curTimes,0);
			}
			
			CountLab.text = string.Format("剩余召唤次数：{0}", 5-curTimes);

		}
		
		// The name ticker starts after one second, while the countdown starts at once; both repeat
		// every second until OnDisable cancels them.
		InvokeRepeating("PlayerList", 1.0f, 1.0f);
		InvokeRepeating("ShowRemainTime",0,1);
	}
	
	void BackEvent(object obj)
	{
		//返回
		SendMessageUpwards("OpenWindow", 0,SendMessageOptions.DontRequireReceiver);
	}
	
	//投资
	void TouZiEvent(object obj)
	{
		//判断 每日投资次数
		if(Singleton<InvestContentHelper>.InStance().m_time < 5)
		{
			// The cost is read before the request and captured by the callback, which adds it to
			// the returned gems.
			int curPirce = Singleton<InvestContentHelper>.InStance().m_prizes[Singleton<InvestContentHelper>.InStance().m_time];
			//判定拥有钻石
			if(Singleton<PlayerHelper>.InStance().GetGem() < curPirce)
			{
				// With too few gems, no request is sent; the pay tip window opens with PayTip_Gem
				// instead.
				Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);			
				Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset",EUI_Type.PayTip_Gem,SendMessageOptions.DontRequireReceiver);	
				
				return ;		
			}	
			//投资
			Singleton<InvestContentHelper>.InStance().OnAskInvestExe ((JObject resp)=>{
				
				int result = (int)resp["result"];
				if(result==(int)E_EACT.E_EACT_SUCCEED)
				{
					//动画
					GemObj.SetActive(false);
					GemObj.SetActive(true);
					

					// This reply uses the keys "times" and "gems", unlike the "time" key read in
					// Start.
					int curTimes = (int)resp["times"]; 
					int gem = (int)resp["gems"];
					//初始化默认消耗及领取
					if(curTimes < 5)
					{
						NeedGenLab.text = Singleton<InvestContentHelper>.InStance().m_prizes[curTimes].ToString();
						GetGenLab.text = GetCurGemPrizes(curTimes,Singleton<InvestContentHelper>.InStance().m_prizes[curTimes]);
					}else{
						NeedGenLab.text = "0";
						GetGenLab.text = GetCurGemPrizes(curTimes,0);
					}
					
					CountLab.text = string.Format("剩余召唤次数：{0}", 5-curTimes);
					
					//投资成功
					m_PrizeCache.Clear();
					
					//钻石	
					ItemDesc itemDesc ;
					itemDesc = new ItemDesc();
					itemDesc.type = (int)EGameItemType.EITEM_TYPE_GEM;
					// The prize shown is the returned gems plus the cost paid; for example a cost
					// of 100 with 35 returned shows 135.
					itemDesc.FillParam(gem+curPirce,0);
					m_PrizeCache.Add(itemDesc);				
					
					// Delayed so the prize dialog shows after the gem animation has started.
					Invoke("ShowPrizeDelay", 1.5f);			
					
				}else{
					GameData.ShowNotice(result);				
				}	
			});
			
			
			
			

		}else{
			
			Base.GetInit().GetWindow("Panel-NewbieTipWindow").SetActive(true);
			Base.GetInit().GetWindow("Panel-NewbieTipWindow").SendMessage("Reset", "已达到最大投资次数", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Returns the range label for a round from the cost, truncating each bound toward zero. For
	/// round 1 and a cost of 100, the upper bound is exactly 125. Any round outside 0 to 4 returns
	/// an empty string.
	/// </summary>
	string GetCurGemPrizes(int count, int gemCount)
	{
		string noticeTemp = string.Empty;
		
		switch(count) {
		case 0:	noticeTemp = "可召唤出" + ((int)(gemCount+gemCount*0.35f)).ToString()+"~"+((int)(gemCount+gemCount*0.40f)).ToString()+"钻石";
				break;
		case 1: noticeTemp = "可召唤出" + ((int)(gemCount+gemCount*0.17f)).ToString()+"~"+((int)(gemCount+gemCount*0.25f)).ToString()+"钻石";	
				break;
		case 2: noticeTemp = "可召唤出" + ((int)(gemCount+gemCount*0.17f)).ToString()+"~"+((int)(gemCount+gemCount*0.25f)).ToString()+"钻石";
				break;
		case 3: noticeTemp = "可召唤出" + ((int)(gemCount+gemCount*0.06f)).ToString()+"~"+((int)(gemCount+gemCount*0.14f)).ToString()+"钻石";
				break;
		case 4:	noticeTemp = "可召唤出" + ((int)(gemCount+gemCount*0.05f)).ToString()+"~"+((int)(gemCount+gemCount*0.13f)).ToString()+"钻石";
				break;
		}
		
		return noticeTemp;
	}
	
	/// <summary>
	/// Builds a random message from a random stake out of five values and a bonus band picked from
	/// the same five bands GetCurGemPrizes uses; rounds 1 and 2 share a band.
	/// </summary>
	string GetNamePrizes()
	{
		string noticeTemp = string.Empty;
		
		
		int nType = UnityEngine.Random.Range(0,5);
		
		int[] noticeGem = { 88, 288, 888, 4888, 8888 };
		
		int stake = noticeGem[UnityEngine.Random.Range(0,noticeGem.Length)];
		
		switch(nType)
		{
			// The int Random.Range excludes its upper bound. Example: stake 88 gives bounds 118 and
			// 123, so the number shown is 118 to 122.
			case 0:	noticeTemp = "以"+stake+"宝石招到"+UnityEngine.Random.Range((int)(stake+stake*0.35f),(int)(stake+stake*0.40f))+"宝石";
					break;
			case 1: noticeTemp = "以"+stake+"宝石招到"+UnityEngine.Random.Range((int)(stake+stake*0.17f),(int)(stake+stake*0.25f))+"宝石";	
					break;	
			case 2: noticeTemp = "以"+stake+"宝石招到"+UnityEngine.Random.Range((int)(stake+stake*0.17f),(int)(stake+stake*0.25f))+"宝石";
					break;
			case 3: noticeTemp = "以"+stake+"宝石招到"+UnityEngine.Random.Range((int)(stake+stake*0.06f),(int)(stake+stake*0.14f))+"宝石";
					break;
			case 4:	noticeTemp = "以"+stake+"宝石招到"+UnityEngine.Random.Range((int)(stake+stake*0.05f),(int)(stake+stake*0.13f))+"宝石";
					break;
		}
		
		return noticeTemp;
	}

	void PlayerList()
	{
		// Clones the hidden template under the same parent, so each message scrolls in the
		// template's container.
		GameObject obj = (GameObject)GameObject.Instantiate(playerObj);
		obj.SetActive(true);
		
		obj.transform.parent = playerObj.transform.parent;
		
		obj.transform.localPosition = new Vector3(0,-400,0);
		
		obj.transform.localScale = Vector3.one;
		
		UILabel msgLabel = obj.GetComponent<UILabel>();
		
		string name = NameList[UnityEngine.Random.Range(0,NameList.Count)];

		msgLabel.text = string.Format("恭喜【{0}】{1}",name,GetNamePrizes());
		
		// Moves in local space from y -400 to y -100 over 5 seconds.
		iTween.MoveTo(obj,iTween.Hash(
			"position",new Vector3(0,-100,0),
			"easetype",iTween.EaseType.linear,
			"time",5,
			"islocal",true
		));
		
		// Destroyed after 6 seconds, a second after its move ends.
		GameObject.Destroy(obj,6);
	}
	
	void InitNameList()
	{
		//===========默认
		TextAsset textAsset = (TextAsset)Resources.Load ("PrizeNameList",typeof(TextAsset));
		if(textAsset != null)
		{
			StringReader reader = new StringReader (textAsset.text);
			if(reader != null)
			{
				while(true)
				{
					string line = reader.ReadLine();
    				if (line == null)
        				break;
					
					// Every line is kept, including empty ones; without the resource the list
					// stays empty.
					NameList.Add(line);
				}
				//关闭文件读取
				reader.Close();
			}
		}	
		
		
	}
	
	void OnDisable()
	{
		CancelInvoke("ShowRemainTime");
		CancelInvoke("PlayerList");
		
		//关闭动画
		iTween.Stop();
		
		//初始化玩家落单
		for(int i = 0; i < playerObj.transform.parent.childCount; ++i)
		{
			GameObject obj = playerObj.transform.parent.GetChild(i).gameObject;
			
			// Only children named exactly "Label" are kept; Unity names clones with a "(Clone)"
			// suffix, so the spawned messages are removed.
			if(obj.name != "Label")
			{
				GameObject.Destroy(obj);
			}
		}
	}
	
	void ShowRemainTime()
	{
		// Without an active Invest activity, the label reports that it has ended.
		ActivityCtx cur = Singleton<ActivitiesHelper>.InStance().FindActivity (EAcitivityType.EActivity_Invest);
		
		if(cur == null)
		{
			TimeLab.text = "活动已结束";
		}else{
			int totalSecond = (int)cur.end.Subtract (System.DateTime.Now).TotalSeconds;
			// A past end time is clamped so the countdown shows 00:00:00.
			if(totalSecond < 0)
				totalSecond = 0;
			
			
			string strReslut = "活动剩余时间：";
			// Writes hours, minutes and seconds as two digits each, one digit at a time; 3725
			// seconds gives 01:02:05.
			strReslut += totalSecond / (10*60*60);
			totalSecond %= (10*60*60); 
			strReslut += totalSecond / (60*60);
			totalSecond %= (60*60);
			strReslut += ":";
			strReslut += totalSecond / (10*60);
			totalSecond %= (10*60);
			strReslut += totalSecond / 60;
			totalSecond %= 60;
			strReslut += ":";
			strReslut += totalSecond / 10;
			totalSecond %= 10;
			strReslut += totalSecond;

			TimeLab.text = strReslut;
		}
	}
	
	void ShowPrizeDelay()
	{
		// The dialog shows one item per cache entry, and the cache is cleared so it will not show
		// twice.
		for(int i = 0; i < m_PrizeCache.Count; ++i)
		{
			//弹出获得对话框
			GameData.ShowItemGet(m_PrizeCache[i]);
		}	
		m_PrizeCache.Clear();	
	}
}
