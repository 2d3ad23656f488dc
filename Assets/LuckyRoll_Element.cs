/*
 * Draws one prize tile and manages its icon texture and long press. SetData stores the item and
 * clears the visuals, but fills in the name, level, background and icon only while the tile is
 * shown. Update marks the tile shown when its world y lies inside (-0.8, 0.8), rerunning SetData
 * to load the icon, and unloads the texture when the tile leaves that band. Holding a press for
 * over 0.5 seconds opens the attire info window; PressEvent and DragEvent, fed by
 * LuckyRoll_Element_Event, start and cancel that timer.
 */
using UnityEngine;
using System.Collections.Generic;

public class LuckyRoll_Element : MonoBehaviour {

    public GameObject m_Select_Sign;
    public bool m_bShowNum = false;
    public List<GameObject> m_Lv_List = new List<GameObject>();
    public List<GameObject> m_BG_List = new List<GameObject>();

    public GameObject m_Root_Obj;

    public GameObject m_Icon_Attire;
    public GameObject m_Icon_Material;
    public GameObject m_Icon_Power;
    public GameObject m_Icon_Money;
    public GameObject m_Icon_Gem;
    public GameObject m_Label_Name;
    //-----------------------
    #region 全局数据
    bool isShow = false;
    /// <summary>
    /// Id of the texture currently loaded, kept so it can be unloaded; 0 when none is loaded.
    /// </summary>
    int curItemID;
    Transform selfTran;
    ItemDesc m_Data = new ItemDesc();
    /// <summary>
    /// Time the press began, or -1 when no press is being timed.
    /// </summary>
    float m_ftPressTime = -1f;
    #endregion
    //-----------------------
	
	// Use this for initialization
	void Start () {
        selfTran = transform;
	}
	
	// Update is called once per frame
	void Update () {
        if (selfTran)
        {
            // Example: a tile moving from y 1.0 to 0.7 becomes shown and loads its icon; moving on
            // to -0.9 hides it and releases the texture.
            if ((selfTran.position.y < 0.8f) && (selfTran.position.y > -0.8f))
            {
                if (!isShow)
                {
                    isShow = true;
                    SetData(m_Data);
                }
            }
            else
            {
                if (isShow)
                {
                    isShow = false;

                    // Only the last ID that was loaded is released, once; a tile that never loaded
                    // keeps the default ID of 0.
                    DownloadManager.GetInit().UnLoadTexture(curItemID);
                    curItemID = 0;
                }
            }
        }

        ShowAttireInfo();
	}

    void ShowAttireInfo()
    {
        if (m_ftPressTime < 0)
            return;

        // Example: a press at 3.0 s opens the window on the first frame after 3.5 s, and the reset
        // to -1 makes it open only once per press.
        if (m_ftPressTime + 0.5f < Time.time)
        {
            m_ftPressTime = -1;
            Base.GetInit().GetWindow("Panel-AttireInfo").SetActive(true);
            Base.GetInit().GetWindow("Panel-AttireInfo").GetComponent<AttireInfoWindow>().Reset(m_Data.GetHLex());
        }
    }

    /// <summary>
    /// Element_Emitter calls this right after instantiating the tile, while isShow is still false.
    /// At that point only the item is kept and the visuals cleared; the icon follows once Update
    /// finds the tile in view.
    /// </summary>
    public void SetData(ItemDesc item)
    {
        m_Data = item;

        m_Label_Name.GetComponent<UILabel>().text = string.Empty;

        for (int i = 0; i < m_Lv_List.Count; ++i)
        {
            m_Lv_List[i].SetActive(false);            
        }

        for (int i = 0; i < m_BG_List.Count; ++i)
        {
            m_BG_List[i].SetActive(false);
        }
        // The first background is the default; attire items replace it by level below.
        m_BG_List[0].SetActive(true);

        m_Icon_Attire.GetComponent<UITexture>().mainTexture = null;
        m_Icon_Attire.SetActive(false);

        m_Icon_Material.GetComponent<UITexture>().mainTexture = null;
        m_Icon_Material.SetActive(false);

        m_Icon_Power.SetActive(false);
        m_Icon_Money.SetActive(false);
        m_Icon_Gem.SetActive(false);

        // The previous item's texture is released before another is loaded.
        DownloadManager.GetInit().UnLoadTexture(curItemID);
        curItemID = 0;

        if (!isShow)
        {
            return;
        }

        // Money, gem and power tiles show a fixed icon and a language string followed by the
        // GetHLex value. Material and attire tiles look up their table entries and load an icon by
        // id, and stay blank if the lookup fails. Unknown types stay blank.
        EGameItemType nType = (EGameItemType)m_Data.type;
        switch (nType)
        {
            case EGameItemType.EITEM_TYPE_MONEY:
                {
                    m_Icon_Money.SetActive(true);

                    m_Label_Name.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50117);// "金币";
                    m_Label_Name.GetComponent<UILabel>().text += string.Format("{0}", m_Data.GetHLex());
                }
                break;
            case EGameItemType.EITEM_TYPE_GEM:
                {
					m_Icon_Gem.SetActive(true);
					
                    m_Label_Name.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50118);// "钻石";
                    m_Label_Name.GetComponent<UILabel>().text += string.Format("{0}", m_Data.GetHLex());
                }
				break;
            case EGameItemType.EITEM_TYPE_MATERIAL:
                {
                    MaterialTle mTle = Singleton<MaterialTleHelper>.InStance().FindMaterialTle(m_Data.GetHLex());
                    if (mTle != null)
                    {
                        m_Label_Name.GetComponent<UILabel>().text = string.Format("{0}", mTle.strName);
                        m_Icon_Material.SetActive(true);
                        curItemID = mTle.nID;
                        DownloadManager.GetInit().LoadTexture(
                                mTle.nID,
                                delegate (Texture pic)
                                {
                                    m_Icon_Material.GetComponent<UITexture>().mainTexture = pic;
                                });
                    }
                }
                break;
            case EGameItemType.EITEM_TYPE_ATTIRE:
                {
                    AttireTle aTle = Singleton<AttireTleHelper>.InStance().FindAttireTle(m_Data.GetHLex());
                    if (aTle != null)
                    {
                        // m_bShowNum adds the GetLLex value after an asterisk.
                        if (m_bShowNum)
                        {
                            m_Label_Name.GetComponent<UILabel>().text = string.Format("{0}*{1}", aTle.strName, m_Data.GetLLex());
                        }
                        else
                        {
                            m_Label_Name.GetComponent<UILabel>().text = string.Format("{0}", aTle.strName);
                        }

                        // Level nLv selects index nLv-1 in both lists, so nLv 3 shows the third
                        // level mark and background. A level outside 1..Count leaves all of them
                        // hidden, including the default background.
                        for (int i = 0; i < m_Lv_List.Count; ++i)
                        {
                            if ((i + 1) == aTle.nLv)
                            {
                                m_Lv_List[i].SetActive(true);
                            }
                            else
                            {
                                m_Lv_List[i].SetActive(false);
                            }
                        }


                        for (int i = 0; i < m_BG_List.Count; ++i)
                        {
                            if ((i + 1) == aTle.nLv)
                            {
                                m_BG_List[i].SetActive(true);
                            }
                            else
                            {
                                m_BG_List[i].SetActive(false);
                            }
                        }


                        m_Icon_Attire.SetActive(true);
                        // Recorded so that the next SetData, or leaving view, releases this
                        // texture.
                        curItemID = aTle.nItemID;
                        DownloadManager.GetInit().LoadTexture(
                                aTle.nItemID,
                                delegate (Texture pic)
                                {
                                    m_Icon_Attire.GetComponent<UITexture>().mainTexture = pic;
                                });
                    }
                }
                break;
            case EGameItemType.EITEM_TYPE_POWER:
                {
                    m_Icon_Power.SetActive(true);

                    m_Label_Name.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50119);// "经验";
                    m_Label_Name.GetComponent<UILabel>().text += string.Format("{0}", m_Data.GetHLex());
                }
                break;
            default:
                break;
        }
    }

    void SelectOne()
    {
        if (null != m_Root_Obj)
        {
            // Forwards the GetHLex value to LuckyRoll_Preview, only when m_Root_Obj is set.
            m_Root_Obj.GetComponent<LuckyRoll_Preview>().SelectOne(m_Data.GetHLex());
        }
    }

    public void SetSelectSign(int nID)
    {
        // Hidden first, so only a tile whose GetHLex value equals nID keeps the marker.
        m_Select_Sign.SetActive(false);

        if (nID == m_Data.GetHLex())
        {
            m_Select_Sign.SetActive(true);
        }
    }

    public void PressEvent(bool isDown)
    {
        if (isDown)
        {
            m_ftPressTime = Time.time;
        }
        else
        {
            m_ftPressTime = -1;
        }
    }

    public void DragEvent()
    {
        // Any drag cancels a pending long press, so scrolling the tiles does not open the info
        // window.
        m_ftPressTime = -1;
    }
}
