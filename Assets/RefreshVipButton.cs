/*
 * Every five seconds while enabled, shows m_Sign_Obj only when VipInfoHelper's mVipPrizeFlag
 * equals 1; any other value hides it.
 */
using UnityEngine;

public class RefreshVipButton : MonoBehaviour {

    public GameObject m_Sign_Obj;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {
        InvokeRepeating("RefreshUI", 0, 5);
    }

    void OnDisable()
    {
        CancelInvoke("RefreshUI");
    }

    void RefreshUI()
    {
        if (Singleton<VipInfoHelper>.InStance().mVipPrizeFlag == 1)
        {
            m_Sign_Obj.SetActive(true);
        }
        else
        {
            m_Sign_Obj.SetActive(false);
        }

    }
}
