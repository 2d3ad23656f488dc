/*
 * Shows the level-clear gift panel. Start requests the gift data and, on success, sets isInit and
 * re-runs OnEnable, so the avatar appears only once the data exists. Each OnEnable refreshes the
 * day label and the element slots, and OnDisable clears the clothing asset bundles.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

/***
 * 过关有礼
 */

public class GuoGuanEvent : MonoBehaviour 
{
	public GameObject	m_GirlObj; // 玩家形象显示
	public UILabel 		m_Label_Today; // 今天是第几天

	// GuoGuan_Element
	public List<GameObject>	m_ElementList = new List<GameObject>();

	private bool isInit;

	void Start()
	{
		Singleton<MissionGiftHelper>.InStance().OnAskMissionGift(resp => {
			int ret = (int)resp["result"];
			if(ret == (int)E_EACT.E_EACT_SUCCEED) 
			{
				isInit = true;
				OnEnable ();
			} else {
				GameData.ShowNotice(ret);
			}
		});
	}

	void OnEnable()
	{
		RefreshUI ();
		ShowGirl();
	}

	void RefreshUI()
	{
		//  获取状态
		ActivityCtx ctx = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_MissionGift);
		if(ctx == null)
		{
			m_Label_Today.text = "(活动已结束)";
		}
		else
		{
			// The flag is parsed as an integer and shown one higher: "0" reads as day 1.
			int	nDay = int.Parse(ctx.flag);
			nDay ++;
	
			m_Label_Today.text = "(今日是第";
			m_Label_Today.text += nDay.ToString();
			m_Label_Today.text += "天)";
		}

		// 取奖励

		List<MissionGift> prize = new List<MissionGift>();
		// Null slots are skipped, so the list is compacted; element i gets the i-th non-null prize
		// and the index i.
		for(int i = 0; i < Singleton<MissionGiftHelper>.InStance().m_prize.Length; i++)
		{
			if(Singleton<MissionGiftHelper>.InStance().m_prize[i]==null)
			{
				Debug.Log("过关有礼数据尚未初始化"+i);
				continue;
			}
			prize.Add(Singleton<MissionGiftHelper>.InStance().m_prize[i]);
		}

		for(int i = 0; i < m_ElementList.Count; i++)
		{
			// Elements beyond the available prizes are hidden.
			if(i >= prize.Count) {
				m_ElementList[i].SetActive(false);
				continue;
			}

			m_ElementList[i].SetActive(true);
			m_ElementList[i].GetComponent<GuoGuan_Element>().SetData(prize[i], i);
		}
	}

	// 改制玩家形象.
	void ShowGirl()
	{
		if(!isInit)
			return;

		if(null != m_GirlObj)
		{
			List<int> clothIndex = new List<int>();

			// The cloth of every prize is gathered into a single avatar.
			for(int i = 0; i < Singleton<MissionGiftHelper>.InStance().m_prize.Length; i ++) {
				clothIndex.Add(Singleton<MissionGiftHelper>.InStance().m_prize[i].cloth);
			}

			AvtData data = GameData.ConvertToAvtDataFromArray(clothIndex);

			m_GirlObj.SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
			m_GirlObj.SendMessage("Reset", data, SendMessageOptions.DontRequireReceiver);
			m_GirlObj.SendMessage("ShowGirl", SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnDisable()
	{
		ClothingResManager.GetInit().ClearAllAssetBundle(false);
	}

	void HideGirl()
	{
		if(null != m_GirlObj)
		{
			m_GirlObj.SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
		}
	}
}
