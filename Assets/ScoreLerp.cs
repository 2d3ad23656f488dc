/*
 * Animates a five-digit sprite score. SetDestNum sets a target and can zero the display, and each
 * frame Update eases the current value toward the target and writes one "num-N" sprite per decimal
 * digit into m_NumList. Update indexes entries 0 to 4, so the list needs at least five sprites.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreLerp : MonoBehaviour
{
	// -------------------------------
	// struct
	public struct ScoreInfo
	{
		public float ftDestNum;

		public bool bReset;
	}
	// -------------------------------

	// -------------------------------
	// variables
	private float m_ftCurNum;

	private float m_ftDestNum;

	public List<GameObject> m_NumList = new List<GameObject>();
	// -------------------------------

	// -------------------------------
	// functions
	void Update()
	{
		// Moves a fixed fraction of the remaining gap each frame, so the value slows down as it
		// nears the target.
		m_ftCurNum = Mathf.Lerp(m_ftCurNum, m_ftDestNum, Time.deltaTime * 5);

		int nValue = (int)m_ftCurNum;

		int nSingle = 0;
		// Ten-thousands digit. Values of 100000 or more would give a quotient above 9 and show 0
		// here instead.
		nSingle = nValue / 10000;
		if (nSingle > 9)
		{
			m_NumList[0].GetComponent<UISprite>().spriteName = string.Format("num-{0}", 0);
		}
		else
		{
			m_NumList[0].GetComponent<UISprite>().spriteName = string.Format("num-{0}", nSingle);
		}
		// Each step keeps the remainder and moves one decimal place down, so 12345 gives the
		// digits 1, 2, 3, 4, 5.
		nValue %= 10000;

		nSingle = nValue / 1000;
		if (nSingle > 9)
		{
			m_NumList[1].GetComponent<UISprite>().spriteName = string.Format("num-{0}", 0);
		}
		else
		{
			m_NumList[1].GetComponent<UISprite>().spriteName = string.Format("num-{0}", nSingle);
		}
		nValue %= 1000;

		nSingle = nValue / 100;
		if (nSingle > 9)
		{
			m_NumList[2].GetComponent<UISprite>().spriteName = string.Format("num-{0}", 0);
		}
		else
		{
			m_NumList[2].GetComponent<UISprite>().spriteName = string.Format("num-{0}", nSingle);
		}
		nValue %= 100;

		nSingle = nValue / 10;
		if (nSingle > 9)
		{
			m_NumList[3].GetComponent<UISprite>().spriteName = string.Format("num-{0}", 0);
		}
		else
		{
			m_NumList[3].GetComponent<UISprite>().spriteName = string.Format("num-{0}", nSingle);
		}
		nValue %= 10;

		nSingle = nValue / 1;
		if (nSingle > 9)
		{
			m_NumList[4].GetComponent<UISprite>().spriteName = string.Format("num-{0}", 0);
		}
		else
		{
			m_NumList[4].GetComponent<UISprite>().spriteName = string.Format("num-{0}", nSingle);
		}
	}

	void SetDestNum(ScoreInfo info)
	{
		// A reset restarts the count-up from zero and clears every digit sprite at once, not only
		// the first five.
		if (info.bReset)
		{
			m_ftCurNum = 0;
			for (int i = 0; i < m_NumList.Count; ++i)
			{
				m_NumList[i].GetComponent<UISprite>().spriteName = string.Format("num-{0}", 0);
			}
		}

		// The extra 0.5 lets the truncated value actually reach the target. With a target of 120
		// the value eases toward 120.5, so (int) shows 120 once it passes 120 instead of stopping
		// at 119.
		m_ftDestNum = info.ftDestNum + 0.5f;
	}
	// -------------------------------
}
