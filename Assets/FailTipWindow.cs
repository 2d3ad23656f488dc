/*
 * List of fail tips. Start sets the title and close labels. Reset, sent by tip elements and the
 * cost window, pushes the player's current point value to each element in m_ElementList so each
 * rebuilds its text.
 */
using System.Collections.Generic;
using UnityEngine;

public class FailTipWindow : MonoBehaviour
{
    public GameObject m_Label_Title;
    public GameObject m_Label_Close;

    // 对应Element
    public List<GameObject> m_ElementList = new List<GameObject>();

    // Use this for initialization
    void Start ()
    {
        m_Label_Title.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50099);
        m_Label_Close.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50100);
       
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    private void Reset()
    {
        // 更新列表
        for (int nIndex = 0; nIndex < m_ElementList.Count; nIndex ++)
        {
            // 当前积分 攻略按钮用到
            m_ElementList[nIndex].SendMessage("Reset", Singleton<PlayerHelper>.InStance().mPoint, SendMessageOptions.RequireReceiver);
        }
    }
}
