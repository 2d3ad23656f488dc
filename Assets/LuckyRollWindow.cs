/*
 * Runs the lucky roll window. On enable, it hides the emitters and buttons. It then either asks
 * the helper for the initial data or reuses the data the helper already holds. After that it fills
 * the two tile emitters, the price labels and a per-second discount countdown from the helper's
 * fields. The roll handlers check free draws and gems, then send draw requests whose callbacks
 * show the prizes. Close shows a loading overlay and, 1.45 seconds later, swaps this window for
 * the world map.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Newtonsoft.Json.Linq;

public class LuckyRollWindow : MonoBehaviour {

    public UILabel m_Label_ServerText;
    public GameObject m_Label_Title;
    public GameObject m_Button_Roll_1;
    public GameObject m_Button_Roll_10;
    public GameObject m_Label_Price_Now_1;
    public GameObject m_Label_Price_Now_10;
    public GameObject m_Label_Price_Origin_1;
    public GameObject m_Label_Price_Origin_10;
    public UILabel m_Label_AgioTime_1;
    public UILabel m_Label_AgioTime_10;
    public UILabel m_Label_FreeNum;
    public GameObject m_Label_Free;
    public GameObject m_Emitter_0;
    public GameObject m_Emitter_1;
	
	void Start () {
        m_Label_Title.GetComponent<UILabel>().text = "幸运抽抽乐";
        m_Label_Free.GetComponent<UILabel>().text = "免费抽取";
	}
	
	void Update () {
	
	}

    void OnEnable()
    {
        m_Emitter_0.SetActive(false);
        m_Emitter_1.SetActive(false);
        m_Label_FreeNum.text = string.Empty;
        m_Label_Free.SetActive(false);
        m_Button_Roll_1.SetActive(false);
        m_Button_Roll_10.SetActive(false);
        m_Label_ServerText.text = string.Empty;

        // With no cached prize list, the window requests the initial data and fills the emitters
        // and labels in the callback; if the request fails, only a notice is shown and the buttons
        // stay hidden.
        if( Singleton<LuckyRoulHelper>.InStance().mClothPrizeDetailShow.Count == 0)
        {
            Singleton<LuckyRoulHelper>.InStance().OnAskLuckyRoulInit(
                delegate(JObject resp)
                {
                    int nRes = (int)resp["result"];
                    if (nRes == (int)E_EACT.E_EACT_SUCCEED)
                    {
                        SetEmitter();
                        m_Label_ServerText.text = Singleton<LuckyRoulHelper>.InStance().mWelcomeWorld;
                        RefreshUI();
                    }
                    else
                    {
                        GameData.ShowNotice(nRes);
                    }
                });
        }
        else
        if( (Singleton<LuckyRoulHelper>.InStance().mAgio_1 != 100) && 
                (DateTime.Compare(Singleton<LuckyRoulHelper>.InStance().mAgioEnd_1, DateTime.Now) <=0 ))
        {
            Singleton<LuckyRoulHelper>.InStance().mClothPrizeDetailShow.Clear();
            OnEnable();
            return;
        }
        else
        if ( (Singleton<LuckyRoulHelper>.InStance().mAgio_10 != 100) && 
                (DateTime.Compare(Singleton<LuckyRoulHelper>.InStance().mAgioEnd_10, DateTime.Now) <=0 ) )
        {
            Singleton<LuckyRoulHelper>.InStance().mClothPrizeDetailShow.Clear();
            OnEnable();
            return;
        }
        else
        {
            SetEmitter();

            m_Label_ServerText.text = Singleton<LuckyRoulHelper>.InStance().mWelcomeWorld;
           
            RefreshUI();   
        }

        // Starts at once and repeats each second; it also runs while the initial request is still
        // pending, reading whatever the helper holds.
        InvokeRepeating("ShowAgioCountDown", 0, 1f);
    }

    void OnDisable()
    {
        CancelInvoke("ShowAgioCountDown");
    }

    /// <summary>
    /// Everything is hidden first, so each call starts from one state. With free draws left, the
    /// single roll shows the free label instead of prices. The ten roll always shows its current
    /// price, and each original price appears only when its agio is not 100.
    /// </summary>
    void RefreshUI()
    {
        m_Label_Price_Now_1.SetActive(false);
        m_Label_Price_Now_10.SetActive(false);
        m_Label_Price_Origin_1.SetActive(false);
        m_Label_Price_Origin_10.SetActive(false);
        m_Label_Free.SetActive(false);
        m_Button_Roll_1.SetActive(true);
        m_Button_Roll_10.SetActive(true);

        m_Label_FreeNum.text = "免费次数：";
        m_Label_FreeNum.text += string.Format("{0}",Singleton<LuckyRoulHelper>.InStance().mFreeTime);

        m_Label_Price_Origin_1.GetComponent<UILabel>().text = "原价:";
        m_Label_Price_Origin_1.GetComponent<UILabel>().text += Singleton<LuckyRoulHelper>.InStance().mPriceOrigin_1.ToString();
            
        m_Label_Price_Origin_10.GetComponent<UILabel>().text = "原价:";
        m_Label_Price_Origin_10.GetComponent<UILabel>().text += Singleton<LuckyRoulHelper>.InStance().mPriceOrigin_10.ToString();
     

        m_Label_Price_Now_1.GetComponent<UILabel>().text = Singleton<LuckyRoulHelper>.InStance().mPriceNow_1.ToString();


        m_Label_Price_Now_10.GetComponent<UILabel>().text = Singleton<LuckyRoulHelper>.InStance().mPriceNow_10.ToString();
       


        if (Singleton<LuckyRoulHelper>.InStance().mFreeTime > 0)
		{
            m_Label_Free.SetActive(true);     
		}	
		else
		{
			m_Label_Price_Now_1.SetActive(true);	
			if (Singleton<LuckyRoulHelper>.InStance().mAgio_1 == 100)
			{
					
			}
			else
			{
                m_Label_Price_Origin_1.SetActive(true);
			}
		}
		
			
		m_Label_Price_Now_10.SetActive(true);	
		if (Singleton<LuckyRoulHelper>.InStance().mAgio_10 == 100)
		{
				
		}
		else
		{
			m_Label_Price_Origin_10.SetActive(true);	
		}
    }

    /// <summary>
    /// Writes the remaining discount time for each roll type as a single unit, coloured with NGUI
    /// markup: c1 and c2 open a colour and c0 closes it. Rolls with an agio of 100 get an empty
    /// label.
    /// </summary>
    void ShowAgioCountDown()
    {
        m_Label_AgioTime_1.text = string.Empty;
        m_Label_AgioTime_10.text = string.Empty;

        string c1 = "[815142]";
        string c2 = "[6C0808]";
        string c0 = "[-]";

		if (Singleton<LuckyRoulHelper>.InStance().mAgio_1 == 100)
		{

		}
		else
		{
            int diff = (int)Singleton<LuckyRoulHelper>.InStance().mAgioEnd_1.Subtract(DateTime.Now).TotalSeconds;
            // An end time already passed shows as zero minutes.
            if (diff < 0)
                diff = 0;

            string str = string.Empty;
            str += c1;
            str += "打折剩余时间：";
            str += c0;

            // Whole units come from integer division with strict comparisons: 90000 s gives 1 day,
            // 7200 s gives 2 hours, exactly 3600 s gives 60 minutes and 59 s gives 0 minutes.
            if (diff > 24 * 60 * 60)
            {
                str += c2;
                str += (diff / (24 * 60 * 60)).ToString();
                str += c0;

                str += c1;
                str += "天";
                str += c0;
            }
            else
                if (diff > 60 * 60)
                {
                    str += c2;
                    str += (diff / (60 * 60)).ToString();
                    str += c0;

                    str += c1;
                    str += "小时";
                    str += c0;
                }
                else
                {
                    str += c2;
                    str += (diff / (60)).ToString();
                    str += c0;

                    str += c1;
                    str += "分钟";
                    str += c0;
                }

            m_Label_AgioTime_1.text = str;
		}

		if (Singleton<LuckyRoulHelper>.InStance().mAgio_10 == 100)
		{

		}
		else
		{
            // Same formatting as the single roll, driven by the ten-roll end time.
            int diff = (int)Singleton<LuckyRoulHelper>.InStance().mAgioEnd_10.Subtract(DateTime.Now).TotalSeconds;
            if (diff < 0)
                diff = 0;

            string str = string.Empty;
            str += c1;
            str += "打折剩余时间：";
            str += c0;

            if (diff > 24 * 60 * 60)
            {
                str += c2;
                str += (diff / (24 * 60 * 60)).ToString();
                str += c0;

                str += c1;
                str += "天";
                str += c0;
            }
            else
                if (diff > 60 * 60)
                {
                    str += c2;
                    str += (diff / (60 * 60)).ToString();
                    str += c0;

                    str += c1;
                    str += "小时";
                    str += c0;
                }
                else
                {
                    str += c2;
                    str += (diff / (60)).ToString();
                    str += c0;

                    str += c1;
                    str += "分钟";
                    str += c0;
                }

            m_Label_AgioTime_10.text = str;
		}
    }

    /// <summary>
    /// Builds the tile lists for both emitters from the two id lists in mNomiCloth. An id is kept
    /// only when its attire entry exists and the mission point it maps to lies between 1 and the
    /// player's nMaxActivePoint; each kept id becomes an attire item with amount 1.
    /// </summary>
    void SetEmitter()
    {
        List<int> nomi_0 = Singleton<LuckyRoulHelper>.InStance().mNomiCloth[0];
        List<int> nomi_1 = Singleton<LuckyRoulHelper>.InStance().mNomiCloth[1];

        List<ItemDesc> data_0 = new List<ItemDesc >();
        List<ItemDesc> data_1 = new List<ItemDesc >();

        for (int i=0; i<nomi_0.Count; ++i)
        {
            AttireTle at = Singleton<AttireTleHelper>.InStance().FindAttireTle(nomi_0[i]);
            if (at != null)
            {
                ItemDesc item = new ItemDesc();
                item.type = (int)EGameItemType.EITEM_TYPE_ATTIRE;
                item.FillParam(nomi_0[i], 1);

                int nMissionPointID = GameData.MissionID_To_MissionPointID(at.nMissionAcitve);
                if (nMissionPointID <= 0 || nMissionPointID > Singleton<PlayerHelper>.InStance().nMaxActivePoint)
                {
                    continue;
                }
 
                data_0.Add(item);
            }
        }

        // Activation starts the emitter's spawn timer, whose first call comes 0.2 seconds later,
        // after SetData below has supplied the list.
        m_Emitter_0.SetActive(true);
        m_Emitter_0.GetComponent<Element_Emitter>().SetData(data_0);

        for (int i = 0; i < nomi_1.Count; ++i)
        {
            AttireTle at = Singleton<AttireTleHelper>.InStance().FindAttireTle(nomi_1[i]);
            if (at != null)
            {
                ItemDesc item = new ItemDesc();
                item.type = (int)EGameItemType.EITEM_TYPE_ATTIRE;
                item.FillParam(nomi_1[i], 1);

                int nMissionPointID = GameData.MissionID_To_MissionPointID(at.nMissionAcitve);
                if (nMissionPointID <= 0 || nMissionPointID > Singleton<PlayerHelper>.InStance().nMaxActivePoint)
                {
                    continue;
                }

                data_1.Add(item);
            }
        }

        m_Emitter_1.SetActive(true);
        m_Emitter_1.GetComponent<Element_Emitter>().SetData(data_1);
    }

    void Close()
    {
        // The window switch is delayed 1.45 seconds so it happens under the loading overlay.
        SmallLoading.GetInit().Open(5f, true);

        Invoke("ToWorldMap",1.45f);
    }

    void ToWorldMap()
    {
        // Hides and deletes this window and the preview window, then shows and resets the world
        // map; with RequireReceiver, Unity logs an error if no object handles a message.
        Base.GetInit().GetWindow("Panel-LuckyRollWindow").SetActive(false);
        Base.GetInit().DeleteWindow("Panel-LuckyRollWindow");
        Base.GetInit().DeleteWindow("Panel-LuckyRoll_Preview");

        Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-WorldMapWindow").SendMessage("Reset", SendMessageOptions.RequireReceiver);

        Base.GetInit().SendMessage("ChangeLevel", SendMessageOptions.RequireReceiver);
    }

    void Roll_1()
    {
        // Sent before any check, so it goes out even when the roll is then refused for lack of
        // gems.
        Base.GetInit().GetWindow("Panel-Cover-To_LuckyRoll").SendMessage("Cover_Next", SendMessageOptions.RequireReceiver);
        // Free draws skip the gem check; Roll_10 has no free path.
        if (Singleton<LuckyRoulHelper>.InStance().mFreeTime > 0)
        {
            Exec_Roll_1();
            return;
        }

        // Too few gems opens the pay tip window for gems instead of drawing.
        if (Singleton<PlayerHelper>.InStance().GetGem() < Singleton<LuckyRoulHelper>.InStance().mPriceNow_1)
        {

            Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset", EUI_Type.PayTip_Gem, SendMessageOptions.RequireReceiver);
        }
        else
        {
            Exec_Roll_1();
        }
    }

    void Exec_Roll_1()
    {
        // On success, the response's item object supplies the prize's type and param for display.
        // RefreshUI then redraws the free count and prices from the helper's data.
        Singleton<LuckyRoulHelper>.InStance().OnAskLuckyRoulDraw(delegate(JObject resp)
                {
                    int nRes = (int)resp["result"];
                    if (nRes == (int)E_EACT.E_EACT_SUCCEED)
                    {
                        ItemDesc item = new ItemDesc();
                        item.type = (int)resp["item"]["type"];
                        item.param = (int)resp["item"]["param"];
                        GameData.ShowItemGet(item);
                        RefreshUI();
                    }
                    else
                        GameData.ShowNotice(nRes);
                });
    }

    void Roll_10()
    {
        if (Singleton<PlayerHelper>.InStance().GetGem() < Singleton<LuckyRoulHelper>.InStance().mPriceNow_10)
        {
            Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset", EUI_Type.PayTip_Gem, SendMessageOptions.RequireReceiver);
        }
        else
        {
            Singleton<LuckyRoulHelper>.InStance().OnAskLuckyRoulDrawTen(delegate(JObject resp)
                {
                    int nRes = (int)resp["result"];
                    if (nRes == (int)E_EACT.E_EACT_SUCCEED)
                    {
                        // Each entry of the items array becomes one ItemDesc and is shown in
                        // order.
                        JArray item = JArray.Parse(resp["items"].ToString());
                        for (int i = 0; i < item.Count; ++i)
                        {
                            ItemDesc desc = new ItemDesc();
                            desc.type = (int)item[i]["type"];
                            desc.param = (int)item[i]["param"];
                            GameData.ShowItemGet(desc);
                        }
						
                    }
                    else
                        GameData.ShowNotice(nRes);
                });
        }
    }

    void Open_DetailWindow()
    {
        Base.GetInit().GetWindow("Panel-LuckyRoll_Preview").SetActive(true);
    }
}
