/*
 * Runs a tabbed activities panel. SetIndex shows the window at one index, stretches that tab's
 * button vertically and hides that tab's tip marker; selecting index 0 also sends "Open" to window
 * 0. The index comes from child buttons through OpenWindow or from the Select_0 to Select_3
 * handlers, while SetPart and ActPopUp forward other choices to window 0 by SendMessage. Each time
 * the panel is enabled, InitTip resets the tip markers from the EnlivenHelper prize state and the
 * prize-center list, and scene entry and exit are reported to StatAgent.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActivitiesWindow : MonoBehaviour
{
    public GameObject m_PrizeCenter_Obj;

    public List<GameObject> m_WindowList = new List<GameObject>();

    public List<GameObject> m_ButtonList = new List<GameObject>();

    public List<GameObject> m_TipList = new List<GameObject>();

    void Start()
    {
      
    }

    /// <summary>
    /// The three lists are matched by position, so window i, button i and tip i must belong to the
    /// same tab. An index outside the window list hides every window and leaves every button at
    /// normal scale. Tips are only hidden here; InitTip turns them back on when the panel is
    /// re-enabled.
    /// </summary>
    void SetIndex(int nIndex)
    {
        for(int i = 0; i < m_WindowList.Count; i++)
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

        for (int i = 0; i < m_ButtonList.Count; i++)
        {
            if (nIndex == i)
            {
                m_ButtonList[i].transform.localScale = new Vector3(1, 1.1f, 1);
            }
            else
            {
                m_ButtonList[i].transform.localScale = new Vector3(1, 1f, 1);
            }
        }


        for (int i = 0; i < m_TipList.Count; i++)
        {
            if(nIndex == i)
            {
                m_TipList[i].SetActive(false);
            }
        }

        // Tab 0 always gets Open with -1, whereas SetPart passes a chosen value.
        if(0 == nIndex)
        {
            m_WindowList[0].SendMessage("Open", -1, SendMessageOptions.DontRequireReceiver);
        }
    }

    // 页面内的按钮(ActivitiesInfo、累计与投资页的返回)向上发来要打开的页
    void OpenWindow(int nIndex)
    {
        SetIndex(nIndex);
    }

    /// <summary>
    /// Unlike OpenWindow, this does not go through SetIndex, so window visibility and button scales
    /// are left unchanged.
    /// </summary>
    void SetPart(int nPart)
    {
        m_WindowList[0].SendMessage("Open", nPart, SendMessageOptions.DontRequireReceiver);
    }


    /// <summary>
    /// Each listed activity type maps to one Select_ message on window 0, numbered 11 to 25. Any
    /// other type sends nothing, and the tab selection is not changed here.
    /// </summary>
    public void ActPopUp(EAcitivityType eType)
    {
        if (eType == EAcitivityType.EActivity_Suit_PeopleSings)
        {
            m_WindowList[0].SendMessage("Select_11", SendMessageOptions.DontRequireReceiver);

        }
        else if (eType == EAcitivityType.EActivity_Suit_MarryDay)
        {

            m_WindowList[0].SendMessage("Select_12", SendMessageOptions.DontRequireReceiver);
            
        }
        else if (eType == EAcitivityType.EActivity_Suit_StayTogetherForever)
        {
            m_WindowList[0].SendMessage("Select_13", SendMessageOptions.DontRequireReceiver);
        }
        else if (eType == EAcitivityType.EActivity_Suit_Taurus)
        {
            m_WindowList[0].SendMessage("Select_14", SendMessageOptions.DontRequireReceiver);
        }
        else if (eType == EAcitivityType.EActivity_Suit_Succubus)
        {
            m_WindowList[0].SendMessage("Select_15", SendMessageOptions.DontRequireReceiver);
        }
        else if (eType == EAcitivityType.EActivity_Suit_ChildDay)
        {
            m_WindowList[0].SendMessage("Select_16", SendMessageOptions.DontRequireReceiver);
        }
        else if (eType == EAcitivityType.EActivity_Suit_Lass)
        {
            m_WindowList[0].SendMessage("Select_17", SendMessageOptions.DontRequireReceiver);
        }
        else if (eType == EAcitivityType.EActivity_Cloth_1)
        {
            m_WindowList[0].SendMessage("Select_18", SendMessageOptions.DontRequireReceiver);
        }
        else if (eType == EAcitivityType.EActivity_Cloth_2)
        {
            m_WindowList[0].SendMessage("Select_19", SendMessageOptions.DontRequireReceiver);
        }
        else if (eType == EAcitivityType.EActivity_Cloth_3)
        {
            m_WindowList[0].SendMessage("Select_20", SendMessageOptions.DontRequireReceiver);
        }
        else if (eType == EAcitivityType.EActivity_Cloth_4)
        {
            m_WindowList[0].SendMessage("Select_21", SendMessageOptions.DontRequireReceiver);
        }
        else if (eType == EAcitivityType.EActivity_Other_1)
        {
            m_WindowList[0].SendMessage("Select_22", SendMessageOptions.DontRequireReceiver);
        }
        else if (eType == EAcitivityType.EActivity_Other_2)
        {
            m_WindowList[0].SendMessage("Select_23", SendMessageOptions.DontRequireReceiver);
        }
        else if (eType == EAcitivityType.EActivity_Other_3)
        {
            m_WindowList[0].SendMessage("Select_24", SendMessageOptions.DontRequireReceiver);
        }
        else if (eType == EAcitivityType.EActivity_Other_4)
        {
            m_WindowList[0].SendMessage("Select_25", SendMessageOptions.DontRequireReceiver);
        }
    }

    void Select_0()
    {
        SetIndex(0);
    }

    void Select_1()
    {
        SetIndex(1);
    }

    void Select_2()
    {
        SetIndex(2);
    }

    void Select_3()
    {
        SetIndex(3);
    }

    /// <summary>
    /// Removes the panel by name and then clears the loaded clothing asset bundles.
    /// </summary>
    void Close()
    {
        Base.GetInit().DeleteWindow("Panel-HuoDong");
        ClothingResManager.GetInit().ClearAllAssetBundle(false);
    }

    void RefreshPrizeCenterUI()
    {
        m_PrizeCenter_Obj.SendMessage("RefreshElement", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Tip markers are rebuilt on every enable, so markers that SetIndex hid earlier reappear when
    /// the panel opens again.
    /// </summary>
    void OnEnable()
    {

        InitTip();
        StatAgent.EntryScene("Huodong");
    }

    void OnDisable()
    {
        StatAgent.QuitScene("Huodong");
    }


    /// <summary>
    /// Indexes tips 0 to 3 directly, so m_TipList needs at least four entries.
    /// </summary>
    void InitTip()
    {
        m_TipList[0].SetActive(true);
        m_TipList[2].SetActive(false);
        bool bAch = true;
        for (int i = 0; i < Singleton<EnlivenHelper>.InStance().mEnlivenPrizes.Count; i++)
        {
            int nIndex = Singleton<EnlivenHelper>.InStance().mEnlivenPrizes[i].id;
            // Tests bit id of mPrizeFlag. For example, id 3 gives mask 8, and a flag of 10 (binary
            // 1010) ANDed with 8 gives 8, which is not zero, so that prize does not clear bAch.
            int nFlag = (Singleton<EnlivenHelper>.InStance().mPrizeFlag) & (int)Mathf.Pow(2,nIndex);
            // A prize with its bit clear and a point at or below mEnlivenValue sets bAch to false,
            // and one such prize is enough to stop the loop. With no prizes in the list, tip 1
            // stays hidden.
            if(0 == nFlag && Singleton<EnlivenHelper>.InStance().mEnlivenValue >= Singleton<EnlivenHelper>.InStance().mEnlivenPrizes[i].point)
            {     
                bAch = false;
                break;
            }
        }

        if(true == bAch)
        {
            m_TipList[1].SetActive(false);
        }
        else
        {
            m_TipList[1].SetActive(true);
        }

        // Tip 3 shows only while the prize-center list has entries.
        if(GameData.m_PrizeCenter.Count > 0)
        {
            m_TipList[3].SetActive(true);
        }
        else
        {
            m_TipList[3].SetActive(false);
        }
    }
}
