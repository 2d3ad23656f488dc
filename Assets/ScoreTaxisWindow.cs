/*
 * Shows a theme ranking list. Start creates 50 row objects stacked downward under a scroll
 * container and reports the scroll limits by messages to its own GameObject. Reset clears the
 * list, moves the container back to the top and requests the ranking. The server reply comes back
 * through the ranking panel's SetData, and RefreshElement then shows one row per entry and
 * recomputes how far the list can scroll.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class ScoreTaxisWindow : MonoBehaviour
{
	// -------------------------------
	// variables
	public GameObject m_Title_Label;
	
	public GameObject m_Element_Prefab;
	public GameObject m_PosObj; 

	/// <summary>
	/// Layout values are multiplied by about 1/960 where they are used. For example, a left of -440
	/// becomes about -0.458, a top of 570 becomes 0.59375, and a spacing of 130 becomes about
	/// 0.1354.
	/// </summary>
	private float m_ftLeft = -440.0f;
	private float m_ftTop = 570.0f;
	private float m_ftVSpace = 130.0f;

	// 最大条目
	private int m_nElementNum = 50;
	// 每页的条目
	private int m_nElementNumPerPage = 8;

	// 可供数据
	private List<TaxisData> m_Data = new List<TaxisData>();
	// 条目容器
	private List<GameObject> m_ElementList = new List<GameObject>();
	// -------------------------------

	// -------------------------------
	// functions
	void Start()
	{
		m_Title_Label.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50649);
		
		// 计算所有条目的初始位置
		float x = m_ftLeft * 0.001041667f;
		float y = m_ftTop * 0.001041667f;
		float v = m_ftVSpace * 0.001041667f;

		// 计算容器极限位置
		m_PosObj.transform.position = new Vector3(m_ftLeft * 0.001041667f, 
		                                          m_ftTop * 0.001041667f, 
		                                          0);
		// The top limit and the current target both start at the container's first position.
		m_ftMinTop = m_ftTop * 0.001041667f;
		SendMessage("SetMinTop", m_ftMinTop, SendMessageOptions.DontRequireReceiver);

		m_ftDest_Y = m_ftTop * 0.001041667f;
		SendMessage("SetDest_Y", m_ftDest_Y, SendMessageOptions.DontRequireReceiver);

		// Rows are numbered from 1 and placed one spacing lower each time, so row 50 sits 49
		// spacings below row 1.
		for (int i = 0; i < m_nElementNum; ++i)
		{
			GameObject element = (GameObject)Object.Instantiate(m_Element_Prefab, new Vector3(x, y, 0), Quaternion.identity);
			element.transform.parent = m_PosObj.transform;
			element.SendMessage("SetIndex", i + 1, SendMessageOptions.DontRequireReceiver);

			y -= v;

			m_ElementList.Add(element);
		}

		RefreshElement();
	}

	float m_ftMinTop;
	float m_ftMaxTop;

	float m_ftDest_Y;

	void Reset()
	{
		m_Data.Clear();
		m_PosObj.transform.position = new Vector3(m_ftLeft * 0.001041667f, 
		                                          m_ftTop * 0.001041667f, 
		                                          0);
		m_ftMinTop = m_ftTop * 0.001041667f;
		SendMessage("SetMinTop", m_ftMinTop, SendMessageOptions.DontRequireReceiver);

		m_ftDest_Y = m_ftTop * 0.001041667f;
		SendMessage("SetDest_Y", m_ftDest_Y, SendMessageOptions.DontRequireReceiver);

		// After the position and target are reset, any leftover scroll movement is cleared, then
		// the data is requested again.
		SendMessage("ResetForce", SendMessageOptions.DontRequireReceiver);

		Taxis_Theme();
	}

	void Close()
	{
		Base.GetInit().GetWindow("Panel-Theme-Taxis").SetActive(false);
		Base.GetInit().GetWindow("Panel-Attire-Theme").SetActive(true);
		Base.GetInit().GetWindow("Panel-Attire-Theme").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
	}

	void Taxis_Theme()
	{
		CSAskCompetitionRanking tmpReq = new CSAskCompetitionRanking();
		tmpReq.uid = PlayerHelper.InStance().mUID;
		
		UnityHttpHelper.InStance().Post(tmpReq, (int)HTTP_PORT.PORT_TEST, delegate(JObject respctx) 
		{
			int ret = (int)respctx["result"];
			// The player's own rank is read from the reply but only logged.
			int mine = (int)respctx["mineranking"];
			DebugLogManager.Log("请求排行榜数据操作结果:" + ret + " 个人排名:" + mine);

			if (STATUSCODE.OK == (STATUSCODE)ret)
			{
				List<TaxisData> data = new List<TaxisData>();

				JArray rankingArray = JArray.Parse(respctx["ranking"].ToString());
				for (int i = 0; i < rankingArray.Count; i++)
		        {
					TaxisData tmpData = new TaxisData();

					tmpData.strUid = (string)rankingArray[i]["uid"];
					tmpData.strName = (string)rankingArray[i]["name"];
					tmpData.nScore = (int)rankingArray[i]["score"];

					data.Add(tmpData);
				}

				// The reply is routed to the ranking panel's SetData, not stored directly on this
				// object.
				Base.GetInit().GetWindow("Panel-Theme-Taxis").SendMessage("SetData", data, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				GameData.ShowNotice(ret);
			}

			return;
		});
	}

	void SetData(List<TaxisData> data)
	{
		m_Data = data;

		RefreshElement();
	}

	void RefreshElement()
	{
		// calc max top
		m_ftMaxTop = m_ftMinTop + m_ftVSpace * 0.001041667f * (Mathf.Min(m_Data.Count, m_nElementNum) - m_nElementNumPerPage);
		if (m_ftMaxTop < m_ftMinTop)
		{
			m_ftMaxTop = m_ftMinTop;
		}
		SendMessage("SetMaxTop", m_ftMaxTop, SendMessageOptions.DontRequireReceiver);

		// flash element position
		for (int i = 0; i < m_ElementList.Count; ++i)
		{
			// Rows without data are hidden. Entries beyond the 50 rows are never shown.
			if (i >= m_Data.Count)
			{
				m_ElementList[i].SetActive(false);
			}
			else
			{
				m_ElementList[i].SetActive(true);
				m_ElementList[i].SendMessage("SetTaxisData", m_Data[i], SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	// -------------------------------
}
