/*
 * Puts tip text on a label and closes by deactivating its own GameObject.
 */
using UnityEngine;


// 新手引导提示天窗口对应的脚本
public class NewbieTipWindow : MonoBehaviour {

	public GameObject m_Label_Info;


	private void Reset(string strText)
	{
		// m_Label_Info must carry a UILabel component for this assignment to work.
		m_Label_Info.GetComponent<UILabel>().text = strText;
	}


	// 关闭窗口
	private void Close()
	{
		this.gameObject.SetActive(false);
	}
}
