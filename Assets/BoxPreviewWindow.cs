/*
 * Shows a reward box preview: SetData fills in the claim button state, the prize slots and the
 * condition text, and GetPrize later claims the box using the stored type and ID. The prize count
 * picks which of three slot groups is shown, after every group has been hidden. A successful claim
 * announces each returned item, refreshes the boxes on the mission map window and deletes this
 * window; a failed claim shows a notice for the result code.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
public class BoxPreviewWindow : MonoBehaviour
{
    public UILabel m_Label_GetPrize;
    public GameObject m_Button_GetPrize;

    private int m_nType;//1关卡宝箱 2评价宝箱


    public List<GameObject> m_ElementList_1 = new List<GameObject>();
    public List<GameObject> m_ElementList_2 = new List<GameObject>();
    public List<GameObject> m_ElementList_3 = new List<GameObject>();

    private List<ItemDesc> m_PrizeData = new List<ItemDesc>();
    public UILabel m_Label_Info;

    /// <summary>
    /// These are NGUI color tags. strEnd closes the most recent color, so each colored segment is
    /// wrapped in one tag and one strEnd.
    /// </summary>
    private string strNormal = "[8D5656]";
    private string strRed = "[FF872F]";
    private string strGreen = "[55C355]";
    private string strEnd = "[-]";
    void Start()
    {

    }
    void Update()
    {

    }

    /// <summary>
    /// Box ID sent with the claim request; it stays -1 until SetData runs.
    /// </summary>
    private int m_nBoxID = -1;
    public void SetData(List<ItemDesc> prizeData, bool bLock, bool bHasGet, int nType, int nRequireS, int nS,int nBoxID)
    {
        m_PrizeData = prizeData;
        m_nType = nType;

        m_nBoxID = nBoxID;

        // The locked state wins over the claimed state: a box that is both locked and claimed
        // shows the locked text, and only an unlocked, unclaimed box gets an enabled collider.
        if (bLock)
        {
            m_Label_GetPrize.text = "未解锁";
            m_Button_GetPrize.GetComponent<BoxCollider>().enabled = false;
        }
        else if (bHasGet)
        {
            m_Label_GetPrize.text = "已领取";
            m_Button_GetPrize.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            m_Label_GetPrize.text = "领取奖励";
            m_Button_GetPrize.GetComponent<BoxCollider>().enabled = true;
        }
        // Deactivating and then reactivating the button runs its OnDisable and OnEnable handlers
        // again after the collider change.
        m_Button_GetPrize.SetActive(false);
        m_Button_GetPrize.SetActive(true);

        HideAllElement();
        // Zero prizes leave every slot hidden, and one or two prizes use the matching group. Three
        // or more use the third group, which shows only as many prizes as it has slots.
        if (m_PrizeData.Count == 0)
        {

        }
        else if (m_PrizeData.Count == 1)
        {
            SetElement_1();
        }
        else if (m_PrizeData.Count == 2)
        {
            SetElement_2();
        }
        else
        {
            SetElement_3();
        }

        // For nRequireS 5 and nS 3, the second line shows the required 5 inside the red tag and
        // the obtained 3 inside the green tag, with the surrounding words in the normal color.
        string str = string.Empty;
        str += this.strNormal;
        str += "领取条件：完成本地图所有关卡";
        str += this.strEnd;
        str += "\n";
        str += this.strNormal;
        str += "并获得";
        str += this.strEnd;
        str += this.strRed;
        str += nRequireS;
        str += this.strEnd;
        str += this.strNormal;
        str += "个S，";
        str += this.strEnd;
        str += this.strNormal;
        str += "已获得：";
        str += this.strEnd;
        str += this.strGreen;
        str += nS;
        str += this.strEnd;
        str += this.strNormal;
        str += "个";
        str += this.strEnd;
        this.m_Label_Info.text = str;
    }

    void HideAllElement()
    {
        for (int i = 0; i < m_ElementList_1.Count; i++)
        {
            m_ElementList_1[i].SetActive(false);
        }
        for (int i = 0; i < m_ElementList_2.Count; i++)
        {
            m_ElementList_2[i].SetActive(false);
        }
        for (int i = 0; i < m_ElementList_3.Count; i++)
        {
            m_ElementList_3[i].SetActive(false);
        }
    }

    void SetElement_1()
    {
        // Each slot takes the prize at its own index, so the group must not have more slots than
        // there are prizes.
        for (int i = 0; i < m_ElementList_1.Count; i++)
        {
            m_ElementList_1[i].SetActive(true);
            m_ElementList_1[i].GetComponent<Item_Element>().SetData(m_PrizeData[i]);
        }
    }
    void SetElement_2()
    {
        for (int i = 0; i < m_ElementList_2.Count; i++)
        {
            m_ElementList_2[i].SetActive(true);
            m_ElementList_2[i].GetComponent<Item_Element>().SetData(m_PrizeData[i]);
        }
    }
    void SetElement_3()
    {
        for (int i = 0; i < m_ElementList_3.Count; i++)
        {
            m_ElementList_3[i].SetActive(true);
            m_ElementList_3[i].GetComponent<Item_Element>().SetData(m_PrizeData[i]);
        }
    }

    void GetPrize()
    {
        // Type 1 claims through the outpost request and type 2 through the level chest request;
        // any other type sends nothing.
        if (m_nType == 1)
        {
            OutpostHelper.InStance().OnAskGetOutpost(m_nBoxID, delegate(JObject resp)
            {
                int nResult = (int)resp["result"];
                if (nResult == (int)E_EACT.E_EACT_SUCCEED)
                {
                    // The prizes field is parsed again from its text. Each entry's type and param
                    // are read as integers into an ItemDesc for the item-get display.
                    JArray item = JArray.Parse(resp["prizes"].ToString());
                    for (int i = 0; i < item.Count; i++)
                    {
                        GameData.ShowItemGet(new ItemDesc() { type = int.Parse(item[i]["type"].ToString()), param = int.Parse(item[i]["param"].ToString()) });
                    }

                    // The map window's boxes are refreshed before this window is deleted.
                    Base.GetInit().GetWindow("Panel-MissionMapWindow").GetComponent<MissionMapWindow>().RefreshBox();
                    this.Close();

                }
                else
                {
                    GameData.ShowNotice(nResult);
                }
            });
        }
        else if (m_nType == 2)
        {
            LevelChestHelper.InStance().OnAskGetLevelChest(m_nBoxID, delegate(JObject resp)
            {
                int nResult = (int)resp["result"];
                if (nResult == (int)E_EACT.E_EACT_SUCCEED)
                {
                    JArray item = JArray.Parse(resp["prizes"].ToString());
                    for (int i = 0; i < item.Count; i++)
                    {
                        GameData.ShowItemGet(new ItemDesc() { type = int.Parse(item[i]["type"].ToString()), param = int.Parse(item[i]["param"].ToString()) });
                    }

                    Base.GetInit().GetWindow("Panel-MissionMapWindow").GetComponent<MissionMapWindow>().RefreshBox();
                    this.Close();

                }
                else
                {
                    GameData.ShowNotice(nResult);
                }
            });
        }
    }

    void Close()
    {
        Base.GetInit().DeleteWindow("Panel-BoxPreviewWindow");
    }
}
