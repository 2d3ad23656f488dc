/*
 * Switches the events hub between its tab list, one page of m_WindowList, and three showcase views
 * for suits, clothing and items, each a GameObject turned on or off. OnEnable first prunes the tab
 * list by asking ActivitiesHelper which activities exist. Each Select_N handler then picks a view
 * through Open, a showcase SetData call, or a separate window from Base, and finishes by nudging
 * the tutorial covers through NewbieNext. Open(-1) and GoBack lead back to the list. No state is
 * stored beyond the inspector references, so the view on screen is whichever object the last
 * handler left active.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hub page of the events window. Its Select_N handlers are reached by name through SendMessage, so
/// a handler's name is part of its contract.
/// </summary>
public class ActivitiesEvent : MonoBehaviour
{
    /// <summary>
    /// Tabs hidden by OnEnable when their activity is absent. Each is used without a null check, so
    /// an unassigned one throws and stops OnEnable before the later tabs are checked.
    /// </summary>
    public GameObject m_LevelPrize_Obj;
    public GameObject m_Invest_Obj;
    public GameObject m_Singer_Obj;
    public GameObject m_Marry_Obj;
    public GameObject m_Together_Obj;
    public GameObject m_Taurus_Obj;
    public GameObject m_Succubus_Obj;
    public GameObject m_Child_Obj;
    public GameObject m_Lass_Obj;

    /// <summary>
    /// Clothing and item tabs, paired in order with Cloth_1 to Cloth_4 and Other_1 to Other_4 in
    /// OnEnable and with Select_18 to Select_25.
    /// </summary>
    public GameObject mCloth_1;
    public GameObject mCloth_2;
    public GameObject mCloth_3;
    public GameObject mCloth_4;
    public GameObject mOther_1;
    public GameObject mOther_2;
    public GameObject mOther_3;
    public GameObject mOther_4;

    /// <summary>
    /// Pages shown by Open, where a page's index is the slot number passed in. Entries may be null,
    /// since both loops over this list skip nulls.
    /// </summary>
    public List<GameObject> m_WindowList = new List<GameObject>();

    /// <summary>
    /// m_Part_Obj holds the tab list and m_Grid_Obj its grid. The last three objects carry the
    /// SuitShowing, ClothShowing and OtherShowing components that the showcase handlers fetch, so
    /// each must have its component or GetComponent returns null and SetData throws.
    /// </summary>
    public GameObject m_Part_Obj;
    public GameObject m_Grid_Obj;
    public GameObject m_SuitShowing_Obj;
    public GameObject mClothObj;
    public GameObject mOtherObj;

	void Start () 
    {
	
	}

    /// <summary>
    /// Hides each tab whose activity FindActivity does not return. Tabs are only ever hidden here;
    /// nothing in this class turns one back on, so a tab shows only if the prefab or other code
    /// left it active.
    /// </summary>
    void OnEnable()
    {
        // The tab-to-type pairing is written out by hand: the level-prize tab follows the
        // MissionGift type, not a type of its own name.
        ActivityCtx actCtx_MissionGift = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_MissionGift);
        if(null == actCtx_MissionGift)
        {
            m_LevelPrize_Obj.SetActive(false);
        }

        ActivityCtx actCtx_Invest = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_Invest);
        if (null == actCtx_Invest)
        {
            m_Invest_Obj.SetActive(false);
        }

        // The seven suit checks run in the same order and use the same types that Select_11 to
        // Select_17 pass to SuitShowing, from PeopleSings through Lass.
        ActivityCtx actCtx_SuitSing = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_Suit_PeopleSings);
        if (null == actCtx_SuitSing)
        {
            m_Singer_Obj.SetActive(false);
        }

        ActivityCtx actCtx_Marry = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_Suit_MarryDay);
        if (null == actCtx_Marry)
        {
            m_Marry_Obj.SetActive(false);
        }

        ActivityCtx actCtx_Together = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_Suit_StayTogetherForever);
        if (null == actCtx_Together)
        {
            m_Together_Obj.SetActive(false);
        }

        ActivityCtx actCtx_Taurus = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_Suit_Taurus);
        if (null == actCtx_Taurus)
        {
            m_Taurus_Obj.SetActive(false);
        }

        ActivityCtx actCtx_Succubus = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_Suit_Succubus);
        if (null == actCtx_Succubus)
        {
            m_Succubus_Obj.SetActive(false);
        }

        ActivityCtx actCtx_Child = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_Suit_ChildDay);
        if (null == actCtx_Child)
        {
            m_Child_Obj.SetActive(false);
        }

        ActivityCtx actCtx_Lass = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_Suit_Lass);
        if (null == actCtx_Lass)
        {
            m_Lass_Obj.SetActive(false);
        }

        //服装
        ActivityCtx actCtx_Cloth1 = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_Cloth_1);
        // Cloth_1 to Cloth_4 here match the types that Select_18 to Select_21 pass to
        // ClothShowing.
        if (null == actCtx_Cloth1)
        {
            mCloth_1.SetActive(false);
        }

        ActivityCtx actCtx_Cloth2 = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_Cloth_2);
        if (null == actCtx_Cloth2)
        {
            mCloth_2.SetActive(false);
        }
        ActivityCtx actCtx_Cloth3 = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_Cloth_3);
        if (null == actCtx_Cloth3)
        {
            mCloth_3.SetActive(false);
        }
        ActivityCtx actCtx_Cloth4 = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_Cloth_4);
        if (null == actCtx_Cloth4)
        {
            mCloth_4.SetActive(false);
        }
        //道具

        ActivityCtx actCtx_Other1 = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_Other_1);
        // Other_1 to Other_4 here match the types that Select_22 to Select_25 pass to
        // OtherShowing.
        if (null == actCtx_Other1)
        {
            mOther_1.SetActive(false);
        }
        ActivityCtx actCtx_Other2 = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_Other_2);
        if (null == actCtx_Other2)
        {
            mOther_2.SetActive(false);
        }
        ActivityCtx actCtx_Other3 = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_Other_3);
        if (null == actCtx_Other3)
        {
            mOther_3.SetActive(false);
        }
        ActivityCtx actCtx_Other4 = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_Other_4);
        if (null == actCtx_Other4)
        {
            mOther_4.SetActive(false);
        }


    }

    /// <summary>
    /// Any value other than -1 hides the list and all three showcases and shows that page. For
    /// example, Open(3) with five entries shows slot 3 and hides slots 0, 1, 2 and 4. Open(12) with
    /// eleven entries hides the list and every page, so nothing on the hub stays visible.
    /// </summary>
    void Open(int nIndex)
    {
        // -1 means go back to the tab list rather than open a window slot.
        if(-1 == nIndex)
        {
            // The list is activated before ResetPosition is sent, since Unity does not deliver
            // SendMessage to inactive objects. DontRequireReceiver keeps a missing handler from
            // raising an error.
            m_Part_Obj.SetActive(true);
            // The grid is laid out again before the list's position is reset. Both messages go by
            // name, so a receiver that lacks either method is passed over.
            m_Grid_Obj.SendMessage("Reposition", SendMessageOptions.DontRequireReceiver);
            m_Part_Obj.SendMessage("ResetPosition", SendMessageOptions.DontRequireReceiver);
            CloseWindowList();
            m_SuitShowing_Obj.SetActive(false);
            mClothObj.SetActive(false);
            mOtherObj.SetActive(false);
        }
        else
        {
            m_Part_Obj.SetActive(false);
            m_SuitShowing_Obj.SetActive(false);
            mClothObj.SetActive(false);
            mOtherObj.SetActive(false);
            // Only the window at nIndex is shown. An index outside the list leaves every window
            // hidden, and null slots are skipped.
            for(int i = 0; i < m_WindowList.Count;i++)
            {
                if(null != m_WindowList[i])
                {
                    if(nIndex == i)
                    {
                        m_WindowList[i].SetActive(true);
                    }
                    else
                    {
                        m_WindowList[i].SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hides only the pages. Callers set m_Part_Obj and the three showcases themselves, so every
    /// view switch has to name all of them to leave exactly one view on.
    /// </summary>
    void CloseWindowList()
    {
        for(int i = 0; i < m_WindowList.Count; i++)
        {
            if(null != m_WindowList[i])
            {
                m_WindowList[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Advances the tutorial overlays on both cover panels after every selection. A panel with no
    /// Cover_Next handler ignores the message.
    /// </summary>
    void NewbieNext()
    {
        // GetWindow's result is used directly, so both named windows must exist whenever any
        // Select handler runs, even when no tutorial is under way.
        Base.GetInit().GetWindow("Panel-Cover-LevelPrize").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-Cover-CoinBank").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// ActivitiesWindow.ActPopUp calls Select_11 to Select_25 by name, so renaming or renumbering
    /// one breaks that caller without a compile error.
    /// </summary>
    void Select_0()
    {
        // Select_0 to Select_10 map the handler number straight to the page slot. For example,
        // Select_9 calls Open(9), which shows m_WindowList[9].
        Open(0);
        NewbieNext();
    }
    void Select_1()
    {
        Open(1);
        NewbieNext();
    }
    void Select_2()
    {
        Open(2);
        NewbieNext();
    }
    void Select_3()
    {
        Open(3);
        NewbieNext();
    }
    void Select_4()
    {
        Open(4);
        NewbieNext();
    }
    void Select_5()
    {
        Open(5);
        NewbieNext();
    }
    void Select_6()
    {
        // Slots 6 and 7 open standalone windows instead of a page from m_WindowList, so the hub
        // page is left as it is.
        Base.GetInit().GetWindow("Panel-MonthCardWindow").SetActive(true);
        // NewbieNext still runs, so the tutorial advances even though the hub view did not change.
        NewbieNext();
    }
    void Select_7()
    {
        // Nothing in this class closes this window again. Closing it is left to the window itself.
        Base.GetInit().GetWindow("Panel-MonthPrizeWindow").SetActive(true);
        NewbieNext();
    }
    void Select_8()
    {
        // No handler here opens slots 6 or 7 through Open, because the numbering jumps from
        // Select_5 to Select_8.
        Open(8);
        NewbieNext();
    }
    void Select_9()
    {
        Open(9);
        NewbieNext();
    }
    void Select_10()
    {
        Open(10);
        NewbieNext();
    }
    //套装
    void Select_11()
    {
       
        // Suit showcases 11 to 17 share one SuitShowing component, and each passes it a different
        // suit activity type.
        m_Part_Obj.SetActive(false);
        // The pages are closed before the showcase appears, so a page left open by an earlier Open
        // call does not stay behind the showcase.
        CloseWindowList();
        m_SuitShowing_Obj.SetActive(true);
        mClothObj.SetActive(false);
        mOtherObj.SetActive(false);
        // SetData is called after SetActive(true), so any enable-time setup on the showcase runs
        // first and the data set here is applied last.
        m_SuitShowing_Obj.GetComponent<SuitShowing>().SetData(EAcitivityType.EActivity_Suit_PeopleSings);
        NewbieNext();
    }
    void Select_12()
    {
        m_Part_Obj.SetActive(false);
        CloseWindowList();
        m_SuitShowing_Obj.SetActive(true);
        mClothObj.SetActive(false);
        mOtherObj.SetActive(false);
        // If the suit showcase is already active, SetActive(true) does not raise its OnEnable
        // again. Only SetData changes what it shows when moving between suits.
        m_SuitShowing_Obj.GetComponent<SuitShowing>().SetData(EAcitivityType.EActivity_Suit_MarryDay);
        NewbieNext();
    }
    void Select_13()
    {
        m_Part_Obj.SetActive(false);
        CloseWindowList();
        m_SuitShowing_Obj.SetActive(true);
        mClothObj.SetActive(false);
        mOtherObj.SetActive(false);
        m_SuitShowing_Obj.GetComponent<SuitShowing>().SetData(EAcitivityType.EActivity_Suit_StayTogetherForever);
        NewbieNext();
    }
    void Select_14()
    {
        m_Part_Obj.SetActive(false);
        CloseWindowList();
        m_SuitShowing_Obj.SetActive(true);
        mClothObj.SetActive(false);
        mOtherObj.SetActive(false);
        m_SuitShowing_Obj.GetComponent<SuitShowing>().SetData(EAcitivityType.EActivity_Suit_Taurus);
        NewbieNext();
    }
    void Select_15()
    {
        m_Part_Obj.SetActive(false);
        CloseWindowList();
        m_SuitShowing_Obj.SetActive(true);
        mClothObj.SetActive(false);
        mOtherObj.SetActive(false);
        m_SuitShowing_Obj.GetComponent<SuitShowing>().SetData(EAcitivityType.EActivity_Suit_Succubus);
        NewbieNext();
    }
    void Select_16()
    {
        m_Part_Obj.SetActive(false);
        CloseWindowList();
        m_SuitShowing_Obj.SetActive(true);
        mClothObj.SetActive(false);
        mOtherObj.SetActive(false);
        m_SuitShowing_Obj.GetComponent<SuitShowing>().SetData(EAcitivityType.EActivity_Suit_ChildDay);
        NewbieNext();
    }
    void Select_17()
    {
        m_Part_Obj.SetActive(false);
        CloseWindowList();
        m_SuitShowing_Obj.SetActive(true);
        mClothObj.SetActive(false);
        mOtherObj.SetActive(false);
        m_SuitShowing_Obj.GetComponent<SuitShowing>().SetData(EAcitivityType.EActivity_Suit_Lass);
        NewbieNext();
    }
    //服装
    void Select_18()
    {
        // Clothing showcases 18 to 21 map to Cloth_1 to Cloth_4 on the shared ClothShowing
        // component.
        m_Part_Obj.SetActive(false);
        CloseWindowList();
        m_SuitShowing_Obj.SetActive(false);
        mClothObj.SetActive(true);
        mOtherObj.SetActive(false);
        // Unlike the suit handlers, this turns the suit showcase off and the clothing showcase on.
        // The three showcases never share the screen.
        mClothObj.GetComponent<ClothShowing>().SetData(EAcitivityType.EActivity_Cloth_1);
        NewbieNext();
    }

    void Select_19()
    {
        m_Part_Obj.SetActive(false);
        CloseWindowList();
        m_SuitShowing_Obj.SetActive(false);
        mClothObj.SetActive(true);
        mOtherObj.SetActive(false);
        // Moving from Select_18 to Select_19 keeps the same active object, so only this SetData
        // call changes the clothing on display.
        mClothObj.GetComponent<ClothShowing>().SetData(EAcitivityType.EActivity_Cloth_2);
        NewbieNext();
    }
    void Select_20()
    {
        m_Part_Obj.SetActive(false);
        CloseWindowList();
        m_SuitShowing_Obj.SetActive(false);
        mClothObj.SetActive(true);
        mOtherObj.SetActive(false);
        mClothObj.GetComponent<ClothShowing>().SetData(EAcitivityType.EActivity_Cloth_3);
        NewbieNext();
    }
    void Select_21()
    {
        m_Part_Obj.SetActive(false);
        CloseWindowList();
        m_SuitShowing_Obj.SetActive(false);
        mClothObj.SetActive(true);
        mOtherObj.SetActive(false);
        mClothObj.GetComponent<ClothShowing>().SetData(EAcitivityType.EActivity_Cloth_4);
        NewbieNext();
    }
    //道具
    void Select_22()
    {
        // Item showcases 22 to 25 map to Other_1 to Other_4 on the shared OtherShowing component.
        m_Part_Obj.SetActive(false);
        CloseWindowList();
        m_SuitShowing_Obj.SetActive(false);
        mClothObj.SetActive(false);
        mOtherObj.SetActive(true);
        // The item showcase follows the same order: first the other views are hidden, then it is
        // activated, and SetData is called last.
        mOtherObj.GetComponent<OtherShowing>().SetData(EAcitivityType.EActivity_Other_1);
        NewbieNext();
    }
    void Select_23()
    {
        m_Part_Obj.SetActive(false);
        CloseWindowList();
        m_SuitShowing_Obj.SetActive(false);
        mClothObj.SetActive(false);
        mOtherObj.SetActive(true);
        mOtherObj.GetComponent<OtherShowing>().SetData(EAcitivityType.EActivity_Other_2);
        NewbieNext();
    }
    void Select_24()
    {
        m_Part_Obj.SetActive(false);
        CloseWindowList();
        m_SuitShowing_Obj.SetActive(false);
        mClothObj.SetActive(false);
        mOtherObj.SetActive(true);
        mOtherObj.GetComponent<OtherShowing>().SetData(EAcitivityType.EActivity_Other_3);
        NewbieNext();
    }
    void Select_25()
    {
        m_Part_Obj.SetActive(false);
        CloseWindowList();
        m_SuitShowing_Obj.SetActive(false);
        mClothObj.SetActive(false);
        mOtherObj.SetActive(true);
        mOtherObj.GetComponent<OtherShowing>().SetData(EAcitivityType.EActivity_Other_4);
        NewbieNext();
    }

    /// <summary>
    /// Nothing in this class calls GoBack, so it is reached only by name.
    /// </summary>
    void GoBack()
    {
        // Reaches the same state as Open(-1), but does not send Reposition and ResetPosition to
        // the list.
        m_Part_Obj.SetActive(true);
        // Unlike the Select handlers, neither GoBack nor Open sends NewbieNext, so returning to
        // the list does not advance the tutorial.
        CloseWindowList();
        m_SuitShowing_Obj.SetActive(false);
        mClothObj.SetActive(false);
        mOtherObj.SetActive(false);
    }


}
