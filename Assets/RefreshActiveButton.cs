/*
 * Every five seconds while enabled, shows m_Sign_Obj if some entry in EnlivenHelper.mEnlivenPrizes
 * is both unclaimed and covered by the current mEnlivenValue, and hides it otherwise.
 */
using UnityEngine;

public class RefreshActiveButton : MonoBehaviour {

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
        bool bNothingToClaim = true;

        for (int i = 0; i < Singleton<EnlivenHelper>.InStance().mEnlivenPrizes.Count; i++)
        {
            int nCurTaskID = Singleton<EnlivenHelper>.InStance().mEnlivenPrizes[i].id;
            // mPrizeFlag holds one bit per prize id; for id 3 the mask is 2^3 = 8, and a zero
            // result means that bit is clear.
            int nCurTaskFlag = Singleton<EnlivenHelper>.InStance().mPrizeFlag & (int)Mathf.Pow(2, nCurTaskID);

            // Both conditions must hold, and the first such entry stops the loop; an empty list
            // leaves the sign hidden.
            if ((nCurTaskFlag == 0) && (Singleton<EnlivenHelper>.InStance().mEnlivenValue >= Singleton<EnlivenHelper>.InStance().mEnlivenPrizes[i].point))
            {
                bNothingToClaim = false;
                break;
            }
        }

        if (bNothingToClaim)
        {
            m_Sign_Obj.SetActive(false);
        }
        else
        {
            m_Sign_Obj.SetActive(true);
        }
    }
}
