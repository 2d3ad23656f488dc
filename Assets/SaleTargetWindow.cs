/*
 * Shows the daily sale mission window: on start it asks the mission helper for today's mission
 * content, and once the server answers OK, Reset reads the helper's daily arrays (item IDs,
 * current counts, required counts, prize gems, claimed flag) and fills the labels, icons and prize
 * button from them. Any other result code is only shown as a notice, and the window is left
 * unfilled.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class SaleTargetWindow : MonoBehaviour
{
	// -------------------------------
	// variables
	public GameObject m_Title_Label;
	public GameObject m_Prize_Label;
	public GameObject m_PrizeButton;
	public GameObject m_Text_Label;

	public List<GameObject> m_IconList = new List<GameObject>();
	public List<GameObject> m_NameList = new List<GameObject>();
	public List<GameObject> m_NumList = new List<GameObject>();
	// -------------------------------
	
	// -------------------------------
	// functions
	void Start()
	{
		m_Title_Label.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50636);
		
		// The callback runs when the server replies, so Reset is only called after the helper's
		// daily fields have been refreshed by this request.
		PlayerMissionHelper.InStance().OnAskDailySaleMissionContent(delegate(JObject resp) 
		{
			int ret = (int)resp["result"];

			if (STATUSCODE.OK == (STATUSCODE)ret)
			{
				Reset();
			}
			else
			{
				GameData.ShowNotice(ret);
			}
			return;
		});
	}

	void Reset()
	{
		// set button
		bool isFinish = true;
		// Only the first three goals are checked; all three must have reached their required count
		// for the prize to be claimable.
		for (int i = 0; i < 3; ++i)
		{
			if (PlayerMissionHelper.InStance().mDailyStatus[i] < PlayerMissionHelper.InStance().mDailyItemNeed[i])
			{
				isFinish = false;
			}
		}
		// Three states, checked in this order: prize already claimed, goals not yet met, or ready
		// to claim. Only the last enables the button's collider.
		if (PlayerMissionHelper.InStance().mDailyIsGetPrize > 0)
		{
			m_Text_Label.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50637);
			m_PrizeButton.GetComponent<BoxCollider>().enabled = false;
			m_PrizeButton.SetActive(false);
			// Deactivating and re-activating the button makes its OnDisable/OnEnable handlers run
			// again after the collider change.
			m_PrizeButton.SetActive(true);
		}
		else if (!isFinish)
		{
			m_Text_Label.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50638);
			m_PrizeButton.GetComponent<BoxCollider>().enabled = false;
			m_PrizeButton.SetActive(false);
			m_PrizeButton.SetActive(true);
		}
		else
		{
			m_Text_Label.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50639);
			m_PrizeButton.GetComponent<BoxCollider>().enabled = true;
			m_PrizeButton.SetActive(false);
			m_PrizeButton.SetActive(true);
		}

		// set prize label
		int[] itemID = PlayerMissionHelper.InStance().mDailyItemID;
		int[] itemStatus = PlayerMissionHelper.InStance().mDailyStatus;
		int[] itemNeed = PlayerMissionHelper.InStance().mDailyItemNeed;

		string strValue = string.Empty;
		strValue += LanguageHelper.InStance().FindLanguage(50640);
		strValue += string.Format("{0}", PlayerMissionHelper.InStance().mDailyPrizeGem);
		strValue += LanguageHelper.InStance().FindLanguage(50641);
		m_Prize_Label.GetComponent<UILabel>().text = strValue;

		// set item icon
		for (int i = 0; i < itemID.Length; ++i)
		{ 
			AttireTle attireTle = AttireTleHelper.InStance().FindAttireTle(itemID[i]);
			if (null != attireTle)
			{
				// A per-iteration copy is needed because a for-loop variable is shared by every
				// closure; without it, each texture callback could see the final value of i.
				int nIndex = i;
				DownloadManager.GetInit().LoadTexture(attireTle.nItemID, delegate(Texture pic) 
				{
					m_IconList[nIndex].GetComponent<UITexture>().mainTexture = pic;
					return;
				});
				m_NameList[i].GetComponent<UILabel>().text = attireTle.strName;

				int nCurNum = itemStatus[i];
				// The shown count is capped at the requirement, so a status of 7 against a need of
				// 5 shows "5/5".
				if (nCurNum > itemNeed[i])
				{
					nCurNum = itemNeed[i];
				}

				m_NumList[i].GetComponent<UILabel>().text = string.Format("{0}/{1}", nCurNum, itemNeed[i]);
			}
			else
			{
				// An ID with no matching entry blanks that slot instead of leaving the old icon
				// and text.
				m_IconList[i].GetComponent<UITexture>().mainTexture = null;
				m_NameList[i].GetComponent<UILabel>().text = string.Empty;
				m_NumList[i].GetComponent<UILabel>().text = string.Empty;
			}
		}
	}
	// -------------------------------
}
