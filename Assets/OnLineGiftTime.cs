/*
 * Shows a once-a-second countdown to the current online gift from OnlineGiftHelper and arms the
 * prize button when it reaches zero. The deadline lives in the static m_CurTime, which is
 * recomputed only when the helper's mOnlineGiftSession differs from the static m_nCurGiftID, so it
 * survives disabling and re-enabling. GetPrize asks the server for the gift numbered m_nCurGiftID
 * and shows each returned item on success. It then calls ShowTime so the display catches up with
 * any new session.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

public class OnLineGiftTime : MonoBehaviour {

    public GameObject m_Button_GetPrize;
    public UILabel m_Label_Time;
    public GameObject m_GetSign;

    /// <summary>
    /// Zero means no session has been seen yet; ShowTime uses that to take mOnlineLeftTime rather
    /// than the gift's own time for the first deadline.
    /// </summary>
    static int m_nCurGiftID = 0;
    static System.DateTime m_CurTime = new System.DateTime();

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {
        InvokeRepeating("ShowTime",0,1);
    }

    void OnDisable()
    {
        CancelInvoke("ShowTime");
    }

    void ShowTime()
    {
        OnlineGift curOnlineGift = Singleton<OnlineGiftHelper>.InStance().FindOnlineGift(Singleton<OnlineGiftHelper>.InStance().mOnlineGiftSession);

        // With no gift for the session, the label is cleared and the button made unclickable, and
        // ShowTime returns before m_GetSign is touched.
        if (curOnlineGift == null)
        {
            m_Label_Time.text = string.Empty;
            m_Button_GetPrize.GetComponent<BoxCollider>().enabled = false;
            // Deactivating and then reactivating the button makes Unity run its OnDisable and
            // OnEnable handlers if it was active.
            m_Button_GetPrize.SetActive(false);
            m_Button_GetPrize.SetActive(true);

            return;
        }

        if(m_nCurGiftID == Singleton<OnlineGiftHelper>.InStance().mOnlineGiftSession)
        {
            //如果二者是一样的，不用再重新记录了时间了
        }
        else
        {
            //记录开始时间,登录成功的时候说明是刚进入游戏的时间
            if(m_nCurGiftID == 0)
            {
                m_CurTime = System.DateTime.Now.AddSeconds(Singleton<OnlineGiftHelper>.InStance().mOnlineLeftTime);
            }
            else
            {
                m_CurTime = System.DateTime.Now.AddSeconds(curOnlineGift.time);
            }
            //记录当前
            m_nCurGiftID = Singleton<OnlineGiftHelper>.InStance().mOnlineGiftSession;
        }

        //将double截取为整数
        int nLeftSeconds = (int)(m_CurTime.Subtract(System.DateTime.Now)).TotalSeconds;

        // The cast drops fractions, and a past deadline is clamped so the label reads 00:00:00
        // instead of negative digits.
        if(nLeftSeconds < 0)
            nLeftSeconds = 0;

        string showTime = string.Empty;

        // Builds HH:MM:SS one digit at a time; 3725 seconds yields 0 and 1, then 0 and 2, then 0
        // and 5, giving 01:02:05. Hours of 100 or more produce a longer first field.
        showTime += nLeftSeconds / 3600 / 10;
        nLeftSeconds = nLeftSeconds % 36000;
        showTime += nLeftSeconds / 3600 ;
        nLeftSeconds = nLeftSeconds % 3600;
        showTime += ":";
        showTime += nLeftSeconds / 60 / 10;
        nLeftSeconds = nLeftSeconds % 600;
        showTime += nLeftSeconds / 60 / 1;
        nLeftSeconds = nLeftSeconds % 60;
        showTime += ":";
        showTime += nLeftSeconds / 10;
        nLeftSeconds = nLeftSeconds % 10;
        showTime += nLeftSeconds;

        m_Label_Time.text = showTime;

        // Once the deadline has passed, the digits are replaced with the claim text, and the
        // collider is enabled so the button can be pressed.
        if(System.DateTime.Compare(m_CurTime,System.DateTime.Now)<0)
        {
            m_Label_Time.text = "领取";
        }

        //如果到时间了，就显示领取按钮
        if(System.DateTime.Compare(m_CurTime,System.DateTime.Now)<0)
        {
            m_Button_GetPrize.GetComponent<BoxCollider>().enabled = true;
            m_GetSign.SetActive(true);
        }
        else
        {
            m_Button_GetPrize.GetComponent<BoxCollider>().enabled = false;
            m_GetSign.SetActive(false);
        }

            // The button is reactivated on each tick after its collider changes, as in the no-gift
            // branch.
            m_Button_GetPrize.SetActive(false);
            m_Button_GetPrize.SetActive(true);
    }

    void GetPrize()
    {
        // Sends m_nCurGiftID, which only ShowTime sets, so ShowTime must have run once for a
        // nonzero id.
        Singleton<OnlineGiftHelper>.InStance().OnAskOnlineGiftPrize(m_nCurGiftID,delegate(JObject resp){
            // The result is parsed from its string form; on any other result nothing is shown, but
            // ShowTime still runs.
            int nResult = int.Parse(resp["result"].ToString());

            if (nResult == (int)E_EACT.E_EACT_SUCCEED)
            {
                // Each prize entry needs integer type and param fields, and entries are shown
                // through GameData.ShowItemGet in array order.
                JArray prizeArr = JArray.Parse(resp["prize"].ToString());
                for (int i = 0; i < prizeArr.Count; i++)
                {
                    ItemDesc t_ItemDesc = new ItemDesc();
                    t_ItemDesc.type = int.Parse(prizeArr[i]["type"].ToString());
                    t_ItemDesc.param = int.Parse(prizeArr[i]["param"].ToString());

                    GameData.ShowItemGet(t_ItemDesc);
                }
            }

            ShowTime();

        });
    }
}
