/*
 * One VIP level button. It keeps its index and level, draws its selection mark on request, and
 * reports clicks to the VipEntryWindow on m_RootObj.
 */
using UnityEngine;

public class VipEntry_Element : MonoBehaviour {
    public GameObject   m_RootObj;
    public GameObject   m_SelectSign;
    public UILabel      m_Label_Lv;

    private int       m_nIndex;
    private int       m_nVipLv;

	void Start () {
	}
	
	void Update () {
	}

    public void SetData(int nIndex, int nVipLv)
    {
        m_nIndex = nIndex;
        m_nVipLv = nVipLv;

        // The label uses index+1, which equals the level as OnEnable binds it.
        m_Label_Lv.text   = string.Format("VIP {0}", m_nIndex+1);
    }

    public void ClickOne(int nIndex)
    {
        m_SelectSign.SetActive(false);
        if (m_nIndex == nIndex)
        {
            m_SelectSign.SetActive(true);
        }
    }

    void OnClick()
    {
        m_RootObj.GetComponent<VipEntryWindow>().ClickOneButton(m_nIndex, m_nVipLv);
    }
}
