/*
 * One row of the ranking list. SetIndex sets the rank number and shows a medal object for ranks 1
 * to 3, and SetTaxisData fills the name and score.
 */
using UnityEngine;

public class ScoreTaxis_Element : MonoBehaviour
{
	// -------------------------------
	// control
	public GameObject m_Index_Label;
	public GameObject m_Name_Label;
	public GameObject m_Score_Label;
	public GameObject m_1st_Obj;
	public GameObject m_2nd_Obj;
	public GameObject m_3rd_Obj;

	private int m_nIndex;
	// -------------------------------

	// -------------------------------
	void SetIndex(int nIndex)
	{
		m_nIndex = nIndex;

		// All three medals are hidden first, so an index is never left showing a medal from a
		// previous call.
		m_1st_Obj.SetActive(false);
		m_2nd_Obj.SetActive(false);
		m_3rd_Obj.SetActive(false);

		m_Index_Label.GetComponent<UILabel>().text = string.Format("{0}", m_nIndex);

		// Ranks above 3 fall to the default case and show no medal.
		switch (m_nIndex)
		{
		case 1:
			m_1st_Obj.SetActive(true);
			break;
		case 2:
			m_2nd_Obj.SetActive(true);
			break;
		case 3:
			m_3rd_Obj.SetActive(true);
			break;
		default:
			break;
		}
	}
	
	void SetTaxisData(TaxisData data)
	{
		m_Name_Label.GetComponent<UILabel>().text = string.Format("{0}", data.strName);
		m_Score_Label.GetComponent<UILabel>().text = string.Format("{0}", data.nScore);
	}

	void SelectOne()
	{
	}
	// -------------------------------
}
