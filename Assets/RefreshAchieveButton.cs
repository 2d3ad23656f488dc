/*
 * Once per enable, through Invoke with no delay, lights m_Sign_Obj when any achievement in
 * AchieveHelper.mAchieves has reached its target but has a status.prize of zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class RefreshAchieveButton : MonoBehaviour {

    public GameObject m_Sign_Obj;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {
        // The call is neither repeated nor cancelled in OnDisable, so the sign changes only when
        // the object is enabled again.
        Invoke("RefreshUI",0);
    }

    void OnDisable()
    {

    }

    void RefreshUI()
    {
        bool t_isFind = false;
        // Copies the keys so the loop can read entries by index; the first match ends the search,
        // and an empty map leaves the sign hidden.
        List<int> t_AchieveArr = new List<int>(Singleton<AchieveHelper>.InStance().mAchieves.Keys);

        for (int i = 0; i < t_AchieveArr.Count; i++)
        {
            Achieve t_CurAchieve = Singleton<AchieveHelper>.InStance().mAchieves[t_AchieveArr[i]];

            // Progress below nAchieveExpParam means unfinished, so the prize status is not
            // checked.
            if (t_CurAchieve.nProgress < t_CurAchieve.nAchieveExpParam)
            {
                continue;
            }
            else
            {
                //说明没领取
                if (t_CurAchieve.status.prize == 0)
                {
                    t_isFind = true;
                    break;
                }
            }
        }

        //有需要领取的成就
        if (t_isFind)
        {
            m_Sign_Obj.SetActive(true);
        }
        else
        {
            m_Sign_Obj.SetActive(false);
        }
    }
}
