/*
 * Runs the dressing-room panel. Reset sets the panel up for one UI type and shows that type's
 * submit buttons; Start wires those buttons to MissionScore, MatchBeauty and SetAinAvt. The
 * integer m_nState (0 to 4) picks which of four animators show or hide, through SetState and
 * ReturnToLastState. A positive m_ftTakePicDuration marks photo mode, which hides objects for five
 * seconds and makes SetPart and ReturnToLastState ignore input until Update ends it. In mission
 * mode the countdown runs only between Play_Start and Play_Complete, and running out, like a
 * manual MissionScore, leads one second later to DelayToScore, which hands control to the score
 * panel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using LitJson;

public class ChangeClothing : MonoBehaviour
{
    /// <summary>
    /// Take_Picture deactivates every entry and Update reactivates them when the photo timer runs
    /// out.
    /// </summary>
    public List<GameObject> m_HideWhileTakePic = new List<GameObject>();

    /// <summary>
    /// Seconds left in photo mode, or -1 when not in it. While positive, SetPart and
    /// ReturnToLastState return early, and Update counts it down.
    /// </summary>
    private float m_ftTakePicDuration = -1;
    /// <summary>
    /// UpdateNewNum does nothing unless the list holds exactly 15 labels, one per part, ordered
    /// HAIRFRONT, DRESS, OVERCOAT, CLOTH, PANTS, SOCKS, SHOOES, HEADDRESS, EARRINGS, NECKLACE,
    /// BRACELET, WAISTDEC, ANKLET, SPECIAL, BAG.
    /// </summary>
    public List<UILabel> m_PartNewNumList = new List<UILabel>();

    /// <summary>
    /// The part last chosen through SetPart, read by RefreshCurPartNewItem.
    /// </summary>
    AttireTle.EAvtPart m_Part = AttireTle.EAvtPart.HAIRFRONT;

    /// <summary>
    /// Index 0 is the full-set button and the others are per-type buttons. SetTypeButton indexes a
    /// 16-slot array with the list index, so the list must hold at most 16 entries.
    /// </summary>
    public List<GameObject> m_TypeButtonList = new List<GameObject>();

    // 失败计时器
    float m_ftDuration = -1;

    /// <summary>
    /// Shown only in mission mode when the mission has no saved status or its score ranks below S.
    /// </summary>
    public GameObject m_Button_S_Tip;
    /// <summary>
    /// Filled once in Start by Set_S_Tip_Label.
    /// </summary>
    public UILabel m_Label_S_Tip;


public GameObject m_Detail_UI;
    public GameObject m_MissionName_Label;
    public GameObject m_BG;
    public GameObject m_Menu_BG;
    public GameObject m_Menu;
    public GameObject m_Detail_BG;
    public GameObject m_ChangeBG_Obj;

    public GameObject m_Mission_0;
    public GameObject m_Mission_1;
    public GameObject m_Attire_0;
    public GameObject m_Attire_1;
    public GameObject m_Display_0;
    public GameObject m_Display_1;
    public GameObject m_PK_0;
    public GameObject m_PK_1;

    public GameObject mBGSwitch_0;
    public GameObject mBGSwitch_1;
    public GameObject m_Memory_0;
    public GameObject m_Memory_1;

    /// <summary>
    /// Set by Reset. It decides which submit buttons appear and whether the tip buttons stay
    /// visible after a photo.
    /// </summary>
    EUI_Type m_eType; // 全局UI界面类型
    /// <summary>
    /// Current panel layout, 0 to 4. SetState lists what each value shows.
    /// </summary>
    int m_nState;

    public GameObject m_Button_Tip;

    public GameObject m_CountDown_BG;
    /// <summary>
    /// True only when Reset found a mission with a time limit. Update reads it after a photo so the
    /// countdown background comes back only for timed missions.
    /// </summary>
    bool m_bShowCountDown = false;
    public GameObject m_Label_Time;

	//失败的动画是否开始
	private bool m_bStart = false;
	//加载结果的请求是否成功
	private bool m_bComplete = false;

    /// <summary>
    /// Shown just before DelayToScore is scheduled, so the panel is covered during the one-second
    /// delay. Reset hides it again.
    /// </summary>
    public GameObject mCover;

    /// <summary>
    /// Only the mission, beauty and PK button pairs get click handlers here. Which pair is visible
    /// is decided later by Reset, so each pair's handler only fires in its own mode.
    /// </summary>
    void Start()
    {
        UIEventListener.Get(m_Mission_0).onClick = MissionScore;
        UIEventListener.Get(m_Mission_1).onClick = MissionScore;

        UIEventListener.Get(m_Attire_0).onClick = MatchBeauty;
        UIEventListener.Get(m_Attire_1).onClick = MatchBeauty;

        UIEventListener.Get(m_PK_0).onClick = SetAinAvt;
        UIEventListener.Get(m_PK_1).onClick = SetAinAvt;


        Set_S_Tip_Label();
    }
    /// <summary>
    /// Builds colour-tagged label text: each "[RRGGBB]" opens a colour and "[-]" closes it. The
    /// result is "S" in the first colour followed by "攻略" in the second.
    /// </summary>
    private void Set_S_Tip_Label()
    {
        String colorOne = "[FE5068]";
        String colorTwo = "[A76839]";
        String colorEnd = "[-]";
        string strText = string.Empty;

        strText += colorOne;
        strText += "S";
        strText += colorEnd;
        strText += colorTwo;
        strText += "攻略";
        strText += colorEnd;

        m_Label_S_Tip.text = strText;


    }
    void Update()
    {
        
        // Nothing here runs outside photo mode. The countdown call at the end still runs every
        // frame.
        if (m_ftTakePicDuration > 0)
        {
            m_ftTakePicDuration -= Time.deltaTime;

            // Crossing zero in this frame ends photo mode. Take_Picture never changes m_nState, so
            // replaying SetState brings back the layout that was showing before the photo.
            if (m_ftTakePicDuration < 0)
            {

                // Back to -1 so this block runs only once per photo.
                m_ftTakePicDuration = -1;
                SetState(m_nState);

                for (int i = 0; i < m_HideWhileTakePic.Count; i++)
                {
                    m_HideWhileTakePic[i].SetActive(true);
                }

                Base.GetInit().m_Girl.SendMessage("ToLeft", SendMessageOptions.DontRequireReceiver);

                // Only mission mode keeps the plain tip button after a photo. Set_S_TipButton then
                // recomputes the S tip button for the current mission result.
                if (m_eType != EUI_Type.MissionChange)
                {
                    m_Button_Tip.SetActive(false);
                }
                Set_S_TipButton();
                // The countdown background is restored only for timed missions.
                if (!m_bShowCountDown)
                {
                    m_CountDown_BG.SetActive(false);
                }

                m_BG.SendMessage("SetTime", SendMessageOptions.DontRequireReceiver);
            }
        }


        // Called every frame. MissionCountDown returns at once unless Play_Start has run since the
        // last Reset and the result has not been requested.
        MissionCountDown();
    }

    /// <summary>
    /// Sets the flag that lets MissionCountDown start decreasing m_ftDuration. Reset clears it, so
    /// it must arrive after each Reset.
    /// </summary>
    void Play_Start()
    {
        m_bStart = true;
    }

    /// <summary>
    /// Stops the countdown. MissionScore calls it before scheduling DelayToScore, so an expiring
    /// timer cannot schedule a second one.
    /// </summary>
    void Play_Complete()
    {
        m_bComplete = true;
    }

    /// <summary>
    /// 任务倒计时
    /// </summary>
    void MissionCountDown()
    {
        if (m_bStart == false)
        {
            return;
        }
        if (m_bComplete == true)
        {
            return;
        }
        // Without a mission limit the value is the 36000-second default from Reset. With
        // mTimeLimit 90, about 90 seconds of frames after Play_Start push it below zero.
        m_ftDuration -= Time.deltaTime;
        if (m_ftDuration < 0)
        {
            m_ftDuration = 0;
            if (m_bComplete == false)
            {
                // Setting the flag first makes every later frame return early above, so the
                // expired timer schedules DelayToScore exactly once.
                m_bComplete = true;
                //自动加载结果
                mCover.SetActive(true);
                Invoke("DelayToScore", 1f);
                }
        }

        // Rewritten every frame: language entry 50402, a line break, then the time to one decimal.
        // For example, 12.34 shows "12.3", and once the time is clamped the label reads "0.0".
        string strText = string.Empty;
        strText += Singleton<LanguageHelper>.InStance().FindLanguage(50402);
        strText += "\n";
        strText += string.Format("{0:f1}", m_ftDuration);
        m_Label_Time.GetComponent<UILabel>().text = strText;
    }

    /// <summary>
    /// Re-enables every type button's collider. Turning each object off and on again re-runs its
    /// OnDisable and OnEnable handlers, so attached components pick up the new collider state. Null
    /// entries are skipped.
    /// </summary>
    void ActiveAllTypeButton()
    {
        for (int i = 0; i < m_TypeButtonList.Count; i++)
        {
            if (null != m_TypeButtonList[i])
            {
                m_TypeButtonList[i].GetComponent<BoxCollider>().enabled = true;
                m_TypeButtonList[i].SetActive(false);
                m_TypeButtonList[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Each value in mDisable names a type-button index. Any value above zero disables that button,
    /// and a zero entry only writes slot 0, which the per-type loop skips. Values must lie in 0 to
    /// 15. For example, mDisable {3, 9} turns off the colliders of buttons 3 and 9 and leaves the
    /// rest enabled.
    /// </summary>
    void SetTypeButton(MissionHelper.MissionTle missionTle)
    {
        int[] iDisableArray = new int[16];
        for (int i = 0; i < missionTle.mDisable.Length; i++)
        {
            if (missionTle.mDisable[i] > 0)
            {
                iDisableArray[missionTle.mDisable[i]] = 1;
            }
            else
            {
                iDisableArray[missionTle.mDisable[i]] = 0;
            }
        }

        //设置非全套按钮状态
        for (int i = 1; i < m_TypeButtonList.Count; i++)
        {
            // Starts at index 1, so the full-set button at index 0 is handled separately below.
            // Every index reached must be below 16 to stay inside iDisableArray.
            if (null != m_TypeButtonList[i])
            {
                if (iDisableArray[i] > 0)
                {
                    m_TypeButtonList[i].GetComponent<BoxCollider>().enabled = false;
                }
                else
                {
                    m_TypeButtonList[i].GetComponent<BoxCollider>().enabled = true;
                }
                m_TypeButtonList[i].SetActive(false);
                m_TypeButtonList[i].SetActive(true);
            }
        }

        //设置全套按钮状态
        bool bAllDisable = true;
        // The full-set button stays usable unless every slot from 8 through 15 is disabled. With
        // mDisable {8,9,10,11,12,13,14,15} it is turned off; if 12 is missing, it stays on.
        for (int i = 8; i < 16; i++)
        {
            if (iDisableArray[i] == 0)
            {
                bAllDisable = false;
                break;
            }
        }
        if (bAllDisable)
        {
            // Unlike the loop above, index 0 is not null-checked, so the list must have a non-null
            // first entry.
            m_TypeButtonList[0].GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            m_TypeButtonList[0].GetComponent<BoxCollider>().enabled = true;
        }
        m_TypeButtonList[0].SetActive(false);
        m_TypeButtonList[0].SetActive(true);
    }

    /// <summary>
    /// Same visible result as SetState(0). Here the animators play before the badges are refreshed.
    /// </summary>
    void BackingOut()
    {
        m_nState = 0;
        m_Menu_BG.GetComponent<Animator>().Play("show");
        m_Menu.GetComponent<Animator>().Play("down");
        m_Detail_BG.GetComponent<Animator>().Play("hide");
        m_ChangeBG_Obj.GetComponent<Animator>().Play("hide");
        RefreshAllPartNewItem();
    }

    /// <summary>
    /// Must run each time the panel is opened. It returns the layout to state 0, clears both
    /// countdown flags, hides every mode-specific button and the cover, and then shows only what
    /// eType needs.
    /// </summary>
    public void Reset(EUI_Type eType)
    {
        m_eType = eType;

        RefreshAllPartNewItem();

        m_nState = 0;
        m_Menu_BG.GetComponent<Animator>().Play("show");
        m_Menu.GetComponent<Animator>().Play("down");
        m_Detail_BG.GetComponent<Animator>().Play("hide");
        m_ChangeBG_Obj.GetComponent<Animator>().Play("hide");

        m_Button_Tip.SetActive(false);
        m_Button_S_Tip.SetActive(false);

        ActiveAllTypeButton();


        m_CountDown_BG.SetActive(false);
        m_bShowCountDown = false;
        // 36000 seconds is the default when no mission limit applies. A mission with a non-zero
        // mTimeLimit replaces it below.
        m_ftDuration = 60.0f * 60.0f * 10.0f;
        m_bStart = false;
        m_bComplete = false;
        

        m_Mission_0.SetActive(false);
        m_Mission_1.SetActive(false);
        m_Attire_0.SetActive(false);
        m_Attire_1.SetActive(false);
        m_Display_0.SetActive(false);
        m_Display_1.SetActive(false);
        m_PK_0.SetActive(false);
        m_PK_1.SetActive(false);

        m_Memory_0.SetActive(false);
        m_Memory_1.SetActive(false);

        mBGSwitch_0.SetActive(false);
        mBGSwitch_1.SetActive(false);

        mCover.SetActive(false);

        // Only FreeChange, MissionChange, Beauty and PK get extra setup. Any other type, Display
        // included, keeps the defaults above, with every submit button hidden and the name label
        // left as it was.
        if (m_eType == EUI_Type.FreeChange)
        {
            m_MissionName_Label.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50403);
            mBGSwitch_0.SetActive(true);
            mBGSwitch_1.SetActive(true);

        }
        else if (m_eType == EUI_Type.MissionChange)
        {
            // The mission is looked up by the player's current mPoint. That same value is reported
            // to StatAgent and used again by Set_S_TipButton.
            StatAgent.startLevel(Singleton<PlayerHelper>.InStance().mPoint.ToString());
            MissionHelper.MissionTle missionTle = Singleton<MissionHelper>.InStance().FindMissionTle(Singleton<PlayerHelper>.InStance().mPoint);
            // If no mission is found, the name label keeps its old text, all type buttons stay
            // enabled and no countdown appears, but the mission buttons are still shown.
            if (missionTle != null)
            {
                m_MissionName_Label.GetComponent<UILabel>().text = string.Format("{0}", missionTle.mName);
                SetTypeButton(missionTle);

                // A zero mTimeLimit means an untimed mission. Otherwise the limit in seconds
                // becomes the countdown start, shown at once in the same format MissionCountDown
                // uses, so the label is correct before the first frame.
                if (missionTle.mTimeLimit != 0)
                {
                    m_ftDuration = missionTle.mTimeLimit;
                    m_CountDown_BG.SetActive(true);
                    m_bShowCountDown = true;
                    string strText = string.Empty;
                    strText += Singleton<LanguageHelper>.InStance().FindLanguage(50402);
                    strText += "\n";
                    strText += string.Format("{0:f1}", m_ftDuration);
                    m_Label_Time.GetComponent<UILabel>().text = strText;
                }
            }

            m_Mission_0.SetActive(true);
            m_Mission_1.SetActive(true);

            m_Memory_0.SetActive(true);
            m_Memory_1.SetActive(true);

            mBGSwitch_0.SetActive(true);
            mBGSwitch_1.SetActive(true);

            m_Button_Tip.SetActive(true);


            Set_S_TipButton();

        }
        else if (m_eType == EUI_Type.Beauty)
        {
            // The beauty theme text shown in the title comes from AttireBeautyWindow's static
            // field.
            m_MissionName_Label.GetComponent<UILabel>().text = AttireBeautyWindow.mBeautyTheme;

            m_Attire_0.SetActive(true);
            m_Attire_1.SetActive(true);

        }
        else if (m_eType == EUI_Type.PK)
        {
            // The PK mode title is fixed text rather than a language lookup.
            m_MissionName_Label.GetComponent<UILabel>().text = "设置形象";

            m_PK_0.SetActive(true);
            m_PK_1.SetActive(true);
        }



        // 如果有新闻按钮，刷新红点
        BroadcastMessage("RefreshNewbie", SendMessageOptions.DontRequireReceiver);

    }



    //设置攻略按钮

    private void Set_S_TipButton()
    {
        // Outside mission mode the S tip button is always hidden. In mission mode it is shown when
        // the player has no saved status for the mission, or when the stored score converts to a
        // level ranked below S in the enum's order.
        if (m_eType == EUI_Type.MissionChange)
        {
            MissionStatus status = Singleton<PlayerMissionHelper>.InStance().FindMapMissionStatus(Singleton<PlayerHelper>.InStance().mPoint);
            if (status == null)
            {
                m_Button_S_Tip.SetActive(true);
            }
            else
            {
                EMissionEvaLV eMissionEvaLv = Common.MissionEvaLvByScore(status.score);
                if (eMissionEvaLv < EMissionEvaLV.EMISSIONEVA_LV_S)
                {
                    m_Button_S_Tip.SetActive(true);
                }
                else
                {
                    m_Button_S_Tip.SetActive(false);
                }
            }
        }
        else
        {
            m_Button_S_Tip.SetActive(false);
        }
    }



    /// <summary>
    /// The part is recorded and the three cover windows are told to advance before the photo-mode
    /// check, so both still happen during a photo even though the item list is not refreshed.
    /// </summary>
    void SetPart(AttireTle.EAvtPart part)
    {
        m_Part = part;

        Base.GetInit().GetWindow("Panel-Cover-ChangeAttire").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-Cover-Mission-2").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-Cover-Press").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);

        if (m_ftTakePicDuration > 0)
        {
            return;
        }
        // Collects templates only for owned items (nNum above zero) whose template lookup
        // succeeds. Items with no template are silently dropped.
        List<AttireTle> modelArray = new List<AttireTle>();


        // All five listed modes build the same list. Any other m_eType sends an empty list.
        switch (m_eType)
        {
            case EUI_Type.FreeChange:
            case EUI_Type.MissionChange:
            case EUI_Type.Beauty:
            case EUI_Type.Display:
            case EUI_Type.PK:
                AttireInst[] clothesArr = Singleton<AttrireDepotHelper>.InStance().FindAttireTypeDepot(part);
                if (clothesArr != null)
                {
                    for (int j = 0; j < clothesArr.Length; j++)
                    {
                        if (clothesArr[j].nNum > 0)
                        {
                            AttireTle modelAvt = Singleton<AttireTleHelper>.InStance().FindAttireTle(clothesArr[j].nID);
                            if (null != modelAvt)
                            {
                                modelArray.Add(modelAvt);
                            }
                        }
                    }
                }
                break;
            default:
                break;
        }

        // The detail panel gets the list even when it is empty, which clears its previous
        // contents.
        m_Detail_BG.SendMessage("SetClothingData", modelArray, SendMessageOptions.DontRequireReceiver);
        m_BG.SendMessage("SetTime", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Shows the new-item count on the part's badge label, or hides the badge when the count is
    /// zero. Parts not listed in the switch change nothing.
    /// </summary>
    void UpdateNewNum(AttireTle.EAvtPart part)
    {
        if (m_PartNewNumList.Count != 15)
        {
            return;
        }
        int newItemNum = GetNewItemNum(part);
        switch (part)
        {
            case AttireTle.EAvtPart.HAIRFRONT:
                if (newItemNum > 0)
                {
                    m_PartNewNumList[0].gameObject.SetActive(true);
                    m_PartNewNumList[0].text = newItemNum.ToString();
                }
                else
                {
                    m_PartNewNumList[0].gameObject.SetActive(false);
                }
                break;
            case AttireTle.EAvtPart.DRESS:
                if (newItemNum > 0)
                {
                    m_PartNewNumList[1].gameObject.SetActive(true);
                    m_PartNewNumList[1].text = newItemNum.ToString();
                }
                else
                {
                    m_PartNewNumList[1].gameObject.SetActive(false);
                }
                break;
            case AttireTle.EAvtPart.OVERCOAT:
                if (newItemNum > 0)
                {
                    m_PartNewNumList[2].gameObject.SetActive(true);
                    m_PartNewNumList[2].text = newItemNum.ToString();
                }
                else
                {
                    m_PartNewNumList[2].gameObject.SetActive(false);
                }
                break;
            case AttireTle.EAvtPart.CLOTH:
                if (newItemNum > 0)
                {
                    m_PartNewNumList[3].gameObject.SetActive(true);
                    m_PartNewNumList[3].text = newItemNum.ToString();
                }
                else
                {
                    m_PartNewNumList[3].gameObject.SetActive(false);
                }
                break;            
            case AttireTle.EAvtPart.PANTS:
                if (newItemNum > 0)
                {
                    m_PartNewNumList[4].gameObject.SetActive(true);
                    m_PartNewNumList[4].text = newItemNum.ToString();
                }
                else
                {
                    m_PartNewNumList[4].gameObject.SetActive(false);
                }
                break;
            case AttireTle.EAvtPart.SOCKS:
                if (newItemNum > 0)
                {
                    m_PartNewNumList[5].gameObject.SetActive(true);
                    m_PartNewNumList[5].text = newItemNum.ToString();
                }
                else
                {
                    m_PartNewNumList[5].gameObject.SetActive(false);
                }
                break;
            case AttireTle.EAvtPart.SHOOES:
                if (newItemNum > 0)
                {
                    m_PartNewNumList[6].gameObject.SetActive(true);
                    m_PartNewNumList[6].text = newItemNum.ToString();
                }
                else
                {
                    m_PartNewNumList[6].gameObject.SetActive(false);
                }
                break;
            case AttireTle.EAvtPart.HEADDRESS:
                if (newItemNum > 0)
                {
                    m_PartNewNumList[7].gameObject.SetActive(true);
                    m_PartNewNumList[7].text = newItemNum.ToString();
                }
                else
                {
                    m_PartNewNumList[7].gameObject.SetActive(false);
                }
                break;
            case AttireTle.EAvtPart.EARRINGS:
                if (newItemNum > 0)
                {
                    m_PartNewNumList[8].gameObject.SetActive(true);
                    m_PartNewNumList[8].text = newItemNum.ToString();
                }
                else
                {
                    m_PartNewNumList[8].gameObject.SetActive(false);
                }
                break;
            case AttireTle.EAvtPart.NECKLACE:
                if (newItemNum > 0)
                {
                    m_PartNewNumList[9].gameObject.SetActive(true);
                    m_PartNewNumList[9].text = newItemNum.ToString();
                }
                else
                {
                    m_PartNewNumList[9].gameObject.SetActive(false);
                }
                break;
            case AttireTle.EAvtPart.BRACELET:
                if (newItemNum > 0)
                {
                    m_PartNewNumList[10].gameObject.SetActive(true);
                    m_PartNewNumList[10].text = newItemNum.ToString();
                }
                else
                {
                    m_PartNewNumList[10].gameObject.SetActive(false);
                }
                break;
            case AttireTle.EAvtPart.WAISTDEC:
                if (newItemNum > 0)
                {
                    m_PartNewNumList[11].gameObject.SetActive(true);
                    m_PartNewNumList[11].text = newItemNum.ToString();
                }
                else
                {
                    m_PartNewNumList[11].gameObject.SetActive(false);
                }
                break;
            case AttireTle.EAvtPart.ANKLET:
                if (newItemNum > 0)
                {
                    m_PartNewNumList[12].gameObject.SetActive(true);
                    m_PartNewNumList[12].text = newItemNum.ToString();
                }
                else
                {
                    m_PartNewNumList[12].gameObject.SetActive(false);
                }
                break;
            case AttireTle.EAvtPart.SPECIAL:
                if (newItemNum > 0)
                {
                    m_PartNewNumList[13].gameObject.SetActive(true);
                    m_PartNewNumList[13].text = newItemNum.ToString();
                }
                else
                {
                    m_PartNewNumList[13].gameObject.SetActive(false);
                }
                break;
            case AttireTle.EAvtPart.BAG:
                if (newItemNum > 0)
                {
                    m_PartNewNumList[14].gameObject.SetActive(true);
                    m_PartNewNumList[14].text = newItemNum.ToString();
                }
                else
                {
                    m_PartNewNumList[14].gameObject.SetActive(false);
                }
                break;
        }                
    }

    /// <summary>
    /// Counts items marked both new and active for the part; a part with no depot counts none.
    /// </summary>
    int GetNewItemNum(AttireTle.EAvtPart part)
    {
        int nNewNum = 0;
        AttireInst[] clothesArr = Singleton<AttrireDepotHelper>.InStance().FindAttireTypeDepot(part);
        if (clothesArr == null)
        {
            return nNewNum;
        }
        for (int j = 0; j < clothesArr.Length; ++j )
        {
            if (clothesArr[j].nNewFlag == 1 && clothesArr[j].nActiveFlag == 1)
            {
                nNewNum++;
            }
        }
        return nNewNum;
    }

    /// <summary>
    /// Updates only the badge for the part last chosen in SetPart.
    /// </summary>
    void RefreshCurPartNewItem()
    {
        UpdateNewNum(m_Part);
    }

    /// <summary>
    /// Recounts badges part by part. Each call walks that part's depot through GetNewItemNum.
    /// </summary>
    void RefreshAllPartNewItem()
    {
        UpdateNewNum(AttireTle.EAvtPart.HAIRFRONT);
        UpdateNewNum(AttireTle.EAvtPart.DRESS);
        UpdateNewNum(AttireTle.EAvtPart.OVERCOAT);
        UpdateNewNum(AttireTle.EAvtPart.CLOTH);
        UpdateNewNum(AttireTle.EAvtPart.PANTS);
        UpdateNewNum(AttireTle.EAvtPart.SOCKS);
        UpdateNewNum(AttireTle.EAvtPart.SHOOES);
        UpdateNewNum(AttireTle.EAvtPart.HEADDRESS);
        UpdateNewNum(AttireTle.EAvtPart.HEADDRESS);
        UpdateNewNum(AttireTle.EAvtPart.EARRINGS);
        UpdateNewNum(AttireTle.EAvtPart.NECKLACE);
        UpdateNewNum(AttireTle.EAvtPart.BRACELET);
        UpdateNewNum(AttireTle.EAvtPart.WAISTDEC);
        UpdateNewNum(AttireTle.EAvtPart.ANKLET);
        UpdateNewNum(AttireTle.EAvtPart.SPECIAL);
        UpdateNewNum(AttireTle.EAvtPart.BAG);
    }


    /// <summary>
    /// Layouts by state: 0 shows the menu background with the menu down; 1 shows the detail panel
    /// with the menu down; 2 shows the menu background with the menu up; 3 shows the detail panel
    /// with the menu up; 4 shows only the background picker. Any other value stores the state and
    /// refreshes badges without touching the animators.
    /// </summary>
    void SetState(int nState)
    {
        m_nState = nState;

        RefreshAllPartNewItem();

        switch (m_nState)
        {
            case 0:
                m_Menu_BG.GetComponent<Animator>().Play("show");
                m_Menu.GetComponent<Animator>().Play("down");
                m_Detail_BG.GetComponent<Animator>().Play("hide");
                m_ChangeBG_Obj.GetComponent<Animator>().Play("hide");
                break;
            case 1:
                m_Menu_BG.GetComponent<Animator>().Play("hide");
                m_Menu.GetComponent<Animator>().Play("down");
                m_Detail_BG.GetComponent<Animator>().Play("show");
                m_ChangeBG_Obj.GetComponent<Animator>().Play("hide");
                break;
            case 2:
                m_Menu_BG.GetComponent<Animator>().Play("show");
                m_Menu.GetComponent<Animator>().Play("up");
                m_Detail_BG.GetComponent<Animator>().Play("hide");
                m_ChangeBG_Obj.GetComponent<Animator>().Play("hide");
                break;
            case 3:
                m_Menu_BG.GetComponent<Animator>().Play("hide");
                m_Menu.GetComponent<Animator>().Play("up");
                m_Detail_BG.GetComponent<Animator>().Play("show");
                m_ChangeBG_Obj.GetComponent<Animator>().Play("hide");
                break;
            case 4:
                m_Menu_BG.GetComponent<Animator>().Play("hide");
                m_Menu.GetComponent<Animator>().Play("down");
                m_Detail_BG.GetComponent<Animator>().Play("hide");
                m_ChangeBG_Obj.GetComponent<Animator>().Play("show");
                break;

        }
    }

    /// <summary>
    /// Downloaded textures and asset bundles are cleared, and the covers advanced, before the
    /// photo-mode check. Both happen even when the state then stays the same.
    /// </summary>
    public void ReturnToLastState()
    {
        DownloadManager.GetInit().ClearAllTexture();
        ClothingResManager.GetInit().ClearAllAssetBundle(false);

        // 剧情相关

        Base.GetInit().GetWindow("Panel-Cover-ChangeAttire").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-Cover-Mission-2").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);

        if (m_ftTakePicDuration > 0)
        {
            return;
        }

        

        // Back steps: 3 goes to 2, while 1, 2 and 4 go to 0. In state 0, or any other value, it
        // returns without replaying animations.
        if (m_nState == 3)
        {
            m_nState = 2;
        }
        else if (m_nState == 2)
        {
            m_nState = 0;
        }
        else if (m_nState == 1)
        {
            m_nState = 0;
        }
        else if (m_nState == 4)
        {
            m_nState = 0;
        }
        else
        {
            return;
        }


        SetState(m_nState);
    }

    /// <summary>
    /// Starts a five-second photo mode that Update ends. m_nState is left alone and the m_Menu
    /// animator is not played, so the menu keeps its current position.
    /// </summary>
    void Take_Picture()
    {
        m_ftTakePicDuration = 5.0f;

        for (int i = 0; i < m_HideWhileTakePic.Count; i++)
        {
            m_HideWhileTakePic[i].SetActive(false);
        }

        Base.GetInit().m_Girl.SendMessage("ToCenter", SendMessageOptions.DontRequireReceiver);

        m_Menu_BG.GetComponent<Animator>().Play("hide");
        m_Detail_BG.GetComponent<Animator>().Play("hide");
        m_ChangeBG_Obj.GetComponent<Animator>().Play("hide");
    }

    /// <summary>
    /// Hands the exit decision to the exit panel, passing the current mode so it can reset itself
    /// for that mode.
    /// </summary>
    void Close()
    {
        Base.GetInit().GetWindow("Panel-ChangeExit").SetActive(true);
        Base.GetInit().GetWindow("Panel-ChangeExit").SendMessage("Reset", m_eType, SendMessageOptions.DontRequireReceiver);
    }

    void PressOne(int nID)
    {
        m_Detail_BG.SendMessage("PressOne", nID, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Hides the girl and this panel before opening the depot. When the third mission cover is
    /// active, the depot is preset to item type 0 and the DRESS part before it becomes active. The
    /// depot is then told source 3 and reset with AVTMAX.
    /// </summary>
    void ChangeToDepot()
    {
        Base.GetInit().m_Girl.SetActive(false);
        Base.GetInit().GetWindow("Panel-ChangeClothing").SetActive(false);
        if (Base.GetInit().GetWindow("Panel-Cover-Mission-3").activeSelf)
        {
            Base.GetInit().GetWindow("Panel-DepotWindow").GetComponent<DepotWindow>().m_nItemType = 0;
            Base.GetInit().GetWindow("Panel-DepotWindow").GetComponent<DepotWindow>().m_ePart = AttireTle.EAvtPart.DRESS;
        }
        Base.GetInit().GetWindow("Panel-DepotWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-DepotWindow").SendMessage("SetSource", 3, SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-DepotWindow").SendMessage("Reset", AttireTle.EAvtPart.AVTMAX, SendMessageOptions.DontRequireReceiver);

        //剧情相关
        Base.GetInit().GetWindow("Panel-Cover-Mission-3").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
    }

    void MemoryWindow_Open()
    {
        Base.GetInit().GetWindow("Panel-MemoryWindow").SetActive(true);
    }

    /// <summary>
    /// Switches to state 4, where only the background picker is shown, and then asks the picker to
    /// load its data.
    /// </summary>
    void ChageBG()
    {
        m_nState = 4;
        SetState(m_nState);
        m_ChangeBG_Obj.SendMessage("SetData", SendMessageOptions.DontRequireReceiver);

    }

    /// <summary>
    /// Opens the fail-tip panel and resets it.
    /// </summary>
    void Open_FailTipWindow()
    {
        Base.GetInit().GetWindow("Panel-FailTipWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-FailTipWindow").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Refuses when no main clothing slot is filled, and opens the pay tip when power is below 3.
    /// Otherwise it copies the player's eyes, mouth and adornment into the shared avatar, covers
    /// the panel, marks the result as requested and loads the score one second later. Power is only
    /// checked here, not deducted.
    /// </summary>
    void MissionScore(GameObject go)
    {
        if (ClothingIsNull())
        {
            return;
        }
        GameData.m_Avt.nEye_ID = Singleton<PlayerHelper>.InStance().mEyes;
        GameData.m_Avt.nMouth_ID = Singleton<PlayerHelper>.InStance().mMouth;
        GameData.m_Avt.nTattoo_ID = Singleton<PlayerHelper>.InStance().mAdorn;
        if (Singleton<PlayerHelper>.InStance().GetPower() < 3)
        {
            Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset", EUI_Type.PayTip_Power, SendMessageOptions.DontRequireReceiver);
            return;
        }
        // Play_Complete stops the countdown, so the timer cannot schedule its own DelayToScore
        // while this one is pending.
        mCover.SetActive(true);

        //加载结果开始
		Play_Complete ();
        //延时1秒后加载结果
        Invoke("DelayToScore", 1f);

       

        
    }

    /// <summary>
    /// Reached by the delayed Invoke from MissionScore or the expired countdown. It moves the girl
    /// to the score position, then deactivates and deletes this panel before opening the score
    /// panel and telling it to commit the mission. The covers are advanced last.
    /// </summary>
    void DelayToScore()
    {
        Base.GetInit().m_Girl.SendMessage("MoveToScorePos", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().m_Girl.SendMessage("Change_BG_MissionScore", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-ChangeClothing").SetActive(false);
        Base.GetInit().DeleteWindow("Panel-ChangeClothing");
        Base.GetInit().GetWindow("Panel-MissionScore").SetActive(true);
        Base.GetInit().GetWindow("Panel-MissionScore").SendMessage("CommitMission", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-Cover-ChangeAttire").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-Cover-Mission-2").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// The contest counts as over when its end time is earlier than the local clock's current time.
    /// In that case a notice is shown and nothing is submitted.
    /// </summary>
    void MatchBeauty(GameObject go)
    {
        if (DateTime.Compare(AttireBeautyWindow.mEndTime, System.DateTime.Now) < 0)
        {
            Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", "本次评选赛已结束", SendMessageOptions.DontRequireReceiver);
            
            return;
        }
        if (ClothingIsNull())
        {
            return;
        }
        GameData.m_Avt.nEye_ID = Singleton<PlayerHelper>.InStance().mEyes;
        GameData.m_Avt.nMouth_ID = Singleton<PlayerHelper>.InStance().mMouth;
        GameData.m_Avt.nTattoo_ID = Singleton<PlayerHelper>.InStance().mAdorn;

        // The submission is not sent from here. It waits for MatchBeautyConfirm, which runs only
        // if the player presses the first button in the two-button prompt.
        string strText = string.Empty;
        strText += "确定以现在的穿着参加大赛吗？";
        strText += "衣服可以随时更换，但换完衣服后，得票数将重新计算。";
        CueWindow.GetInit().Open(strText, E_CueType.TwoButton, MatchBeautyConfirm, MatchBeautyCancel, "确定", "取消", null);
    }



    /// <summary>
    /// Sends the Base64-encoded player name and the serialised shared avatar. A success result
    /// opens the share panel, and any other result code goes to GameData.ShowNotice.
    /// </summary>
    void MatchBeautyConfirm()
    {
        CSAskJoinBeautyContest csAskJoinBeautyContest = new CSAskJoinBeautyContest();
        csAskJoinBeautyContest.name = Base64Util.Encode(Singleton<PlayerHelper>.InStance().mName);
        csAskJoinBeautyContest.avt = GameData.AvtData_To_String(GameData.m_Avt);
        UnityHttpHelper.InStance().Post(csAskJoinBeautyContest, 10000, (JObject respctx) =>
        {
            int nResult = (int)respctx["result"];
            DebugLogManager.Log("请求参加评选大赛操作结果:" + nResult);
            if (nResult == (int)E_EACT.E_EACT_SUCCEED)
            {
                Base.GetInit().GetWindow("Panel-MatchShare").SetActive(true);
                return;
            }
            else
            {
                GameData.ShowNotice(nResult);
            }

        }
        );

    }

    /// <summary>
    /// Passed to the prompt as its cancel callback, so cancelling only closes the prompt.
    /// </summary>
    void MatchBeautyCancel()
    {

    }


    /// <summary>
    /// Checks that clothing is worn, copies the face parts into the shared avatar, and posts it
    /// with img set to "0". On success a confirmation is shown, and other result codes go to
    /// ShowNotice.
    /// </summary>
    void SetAinAvt(GameObject go)
    {
        if (ClothingIsNull())
        {
            return;
        }
        GameData.m_Avt.nEye_ID = Singleton<PlayerHelper>.InStance().mEyes;
        GameData.m_Avt.nMouth_ID = Singleton<PlayerHelper>.InStance().mMouth;
        GameData.m_Avt.nTattoo_ID = Singleton<PlayerHelper>.InStance().mAdorn;
        CSAskFriendSaveAvt req = new CSAskFriendSaveAvt();
        req.img = "0";
        req.avt = GameData.AvtData_To_String(GameData.m_Avt);
        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
        {

            int nResult = (int)resp["result"];
            if (nResult == (int)E_EACT.E_EACT_SUCCEED)
            {
                string strImg = (string)resp["img"];
                string strAvt = (string)resp["avt"];
                // 提示设定成功
                Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
                Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", "形象设定成功", SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                GameData.ShowNotice(nResult);
            }
        }
        );
    }

    /// <summary>
    /// Returns true when none of the upper, lower, one-piece or coat IDs is above zero. In that
    /// case it also shows language entry 50176 and spawns the "mustAttire" prefab, which is
    /// destroyed after five seconds, so callers only need to return.
    /// </summary>
    bool ClothingIsNull()
    {
        bool bIsNull = true;
        if (GameData.m_Avt.nUpDress_ID > 0)
        {
            bIsNull = false;
        }
        if (GameData.m_Avt.nDownDress_ID > 0)
        {
            bIsNull = false;
        }
        if (GameData.m_Avt.nOnePieceDress_ID > 0)
        {
            bIsNull = false;
        }
        if (GameData.m_Avt.nCoat_ID > 0)
        {
            bIsNull = false;
        }
        if (bIsNull)
        {
            Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", Singleton<LanguageHelper>.InStance().FindLanguage(50176), SendMessageOptions.DontRequireReceiver);
            UnityEngine.Object prefab = Resources.Load("mustAttire");
            if (null != prefab)
            {
                GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
                UnityEngine.Object.Destroy(go, 5.0f);
            }
        }
        return bIsNull;
    }
}
