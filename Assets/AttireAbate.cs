/*
 * While enabled, polls once a second for the EActivity_ClothAgio activity and shows or hides
 * m_Abate_Sign and m_Label_Abate to match. It stores the activity's flag as an integer in the
 * static m_nAbate for other code to read.
 */
using UnityEngine;

public class AttireAbate : MonoBehaviour {

    public GameObject m_Abate_Sign;
    public UILabel m_Label_Abate;

    /// <summary>
    /// Shared by every instance and kept between enables; it is reset to 10 whenever no such
    /// activity is found.
    /// </summary>
    public static int m_nAbate = 10;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {
        InvokeRepeating("ShowAbate",0,1);
    }

    void OnDisable()
    {
        CancelInvoke("ShowAbate");
    }

    void ShowAbate()
    {
        ActivityCtx t_Activity = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_ClothAgio);

        if(t_Activity == null)
        {
            m_Abate_Sign.SetActive(false);
            m_Label_Abate.text = string.Empty;
            m_nAbate = 10;
        }
        else
        {
            //有折扣活动
            m_Abate_Sign.SetActive(true);
            m_Label_Abate.text = "全场";
            m_Label_Abate.text += t_Activity.flag;
            m_Label_Abate.text += "折";

            // The label shows flag as raw text, but int.Parse needs a plain integer string or it
            // throws, leaving m_nAbate unchanged.
            m_nAbate = int.Parse(t_Activity.flag);
        }
    }
}
