/*
 * Retry prompt shown after a level is failed. Reset stores the gem cost and shows the level and
 * price. Continue either opens the payment tip when gems are short or signals this object to
 * close. Break shows a loading screen and, after a delay, tears down the mission panel and returns
 * to the world map. Reset must run before Continue, because the cost starts at 0.
 */
using UnityEngine;

public class ScoreBreakWindow : MonoBehaviour
{
	private int m_nGemCost;
	public GameObject m_Info_Label;

	void Reset(int nCost)
	{
		m_nGemCost = nCost;
		int nLevel = 0;
		string strInfo = string.Empty;

		nLevel = Base.GetInit().m_nTheme_Progress;
		// Progress is zero-based, so a stored progress of 4 is shown as level 5.
		strInfo += string.Format("当前进行到第 {0} 关，\n", nLevel + 1);

		// A cost of 0 gives a free retry prompt without a price.
		if (m_nGemCost == 0)
		{
			strInfo += string.Format("没有达到过关要求，\n是否重试？");
			m_Info_Label.GetComponent<UILabel>().text = strInfo;
		}
		else
		{
			strInfo += string.Format("没有达到过关要求，\n是否要花费 {0} 宝石重试？", m_nGemCost);
			m_Info_Label.GetComponent<UILabel>().text = strInfo;
		}
	}

	void Continue()
	{
		// When the player has fewer gems than the cost, the payment tip window opens instead of
		// the retry.
		if (PlayerHelper.InStance().GetGem() < m_nGemCost)
		{
			Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
			Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset", EUI_Type.PayTip_Gem, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			// Only sent when the player can afford the cost; this object's own ScaleEnd receivers
			// handle the actual close.
			SendMessage("ScaleEnd", SendMessageOptions.DontRequireReceiver);
		}
	}

	public void Break()
	{
		SmallLoading.GetInit().Open(5f, true);

		// The loading overlay is opened for 5 seconds, and the switch happens 1.45 seconds in,
		// behind the overlay.
		Invoke("ToWorldMap", 1.45f);
	}

	void ToWorldMap()
	{
		gameObject.SetActive(false);

		// hide
		Base.GetInit().GetWindow("Panel-Mission").SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
		Base.GetInit().GetWindow("Panel-Mission").SetActive(false);
		// delete
		Base.GetInit().DeleteWindow("Panel-Mission");

		// reset
		Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(true);
		Base.GetInit().GetWindow("Panel-WorldMapWindow").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);

		Base.GetInit().SendMessage("ChangeLevel", SendMessageOptions.DontRequireReceiver);
	}
}
