/*
 * On each enable, hides m_Sign_Obj when PlayerHelper's mLadiesWealFlag contains 8000 and shows it
 * otherwise; it is not rechecked later.
 */
using UnityEngine;

public class FirstChargeFlag : MonoBehaviour {

    public GameObject m_Sign_Obj;

    void OnEnable()
    {
        if(Singleton<PlayerHelper>.InStance().mLadiesWealFlag.Contains(8000))
        {
            m_Sign_Obj.SetActive(false);
        }
        else
        {
            m_Sign_Obj.SetActive(true);
        }
    }
}
