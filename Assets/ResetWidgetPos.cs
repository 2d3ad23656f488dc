/*
 * Once a second while enabled, decides which activity buttons to show and packs the visible ones
 * into consecutive slots of m_PosList, starting at index 4. Slots are taken in a fixed order:
 * first-charge, level-prize, invest, then prize-center, and the IPhone button is hidden on every
 * pass. Each visible button copies its slot's world position, so hiding one moves the later ones
 * forward.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResetWidgetPos : MonoBehaviour {

    //活动按钮组
    public GameObject m_Button_FirstCharge;
    public GameObject m_Button_IPhone;
    public GameObject m_Button_PrizeCenter;
    public GameObject m_Button_LevelPrize;
    public GameObject m_Button_Invest;
    //位置组
    public List<GameObject> m_PosList = new List<GameObject>();



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {
        InvokeRepeating("RemoveWidget", 0, 1);
    }

    void OnDisable()
    {
        CancelInvoke("RemoveWidget");
    }

    void RemoveWidget()
    {
        // Up to four buttons can be placed, using indices 4 to 7, so m_PosList needs at least
        // eight entries or indexing throws. For example, with both flags present, only the invest
        // activity found and a nonempty prize center, invest goes to slot 4 and prize center to
        // slot 5.
        int nCurPosIndex = 4;

        //**************************首充
        if (Singleton<PlayerHelper>.InStance().mLadiesWealFlag.Contains(5000) && Singleton<PlayerHelper>.InStance().mLadiesWealFlag.Contains(5001))
        {
            // Hidden only when both 5000 and 5001 are in mLadiesWealFlag; if either is missing,
            // the button takes the next free slot.
            m_Button_FirstCharge.SetActive(false);
        }
        else
        {
            m_Button_FirstCharge.SetActive(true);
            m_Button_FirstCharge.transform.position = m_PosList[nCurPosIndex].transform.position;
            nCurPosIndex++;
        }

        //************************IOS
        m_Button_IPhone.SetActive(false);

        //************************任务等级
        bool t_isOpenLvPrize = false;
        //有这个活动
        ActivityCtx t_LvPrizeAcitvityCtx = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_MissionGift);
        // Any activity of this type counts, and its dates are not checked here.
        if (t_LvPrizeAcitvityCtx == null)
        {
            t_isOpenLvPrize = false;
        }
        else
        {
            t_isOpenLvPrize = true;
        }


        if (t_isOpenLvPrize)
        {
            m_Button_LevelPrize.SetActive(true);
            m_Button_LevelPrize.transform.position = m_PosList[nCurPosIndex].transform.position;
            nCurPosIndex++;
        }
        else
        {
            m_Button_LevelPrize.SetActive(false);
        }

        //************************投资活动
        bool t_isOpenInvest = false;
        ActivityCtx t_InvestActivityCtx = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_Invest);
        if (t_InvestActivityCtx == null)
        {
            t_isOpenInvest = false;
        }
        else
        {
            t_isOpenInvest = true;
        }


        if (t_isOpenInvest)
        {
            m_Button_Invest.SetActive(true);
            m_Button_Invest.transform.position = m_PosList[nCurPosIndex].transform.position;
            nCurPosIndex++;
        }
        else
        {
            m_Button_Invest.SetActive(false);
        }


        //************************奖励中心
        if (GameData.m_PrizeCenter.Count > 0)
        {
            m_Button_PrizeCenter.SetActive(true);
            m_Button_PrizeCenter.transform.position = m_PosList[nCurPosIndex].transform.position;
            nCurPosIndex++;
        }
        else
        {
            m_Button_PrizeCenter.SetActive(false);
        }
    }
}
