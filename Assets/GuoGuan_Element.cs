/*
 * One day's entry in the mission gift activity. SetData shows the gift's clothing icon and name,
 * then compares the gift's day (time) with the activity's current day parsed from the activity
 * flag. That comparison picks the missed, claimed, claimable, locked or today markers. The button
 * is enabled only for today's gift whose level has a mission status and whose bit is not yet set.
 * Claim state is bit m_nIndex of MissionGiftHelper's m_mask. ShowTime then runs every second,
 * showing a countdown to midnight for today's unfinished level or to the opening of a future gift.
 */
using UnityEngine;
using System;

using Newtonsoft.Json.Linq;

public class GuoGuan_Element : MonoBehaviour
{
    public GameObject m_RootObj;
    public GameObject m_Button_BG;

    public GameObject m_IconObj;
    public GameObject m_GetSign;
    public GameObject m_HasGetSign;
    public GameObject m_MissSign;
    public GameObject m_BlackObj;

    public UILabel m_Label_Limit;

    private ActivityCtx m_ActivityData;
    private int m_nIndex;

    public GameObject m_Today_Sign;

    public UILabel m_Label_Name;

    MissionGift m_Data = new MissionGift();

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetData( MissionGift data, int nIndex )
    {
        m_Data = data;
        // m_nIndex is 1-based and serves both as the mask bit and as the index sent when claiming.
        // List position 0 maps to bit 1, which has the mask value 2.
        m_nIndex = nIndex + 1;
        m_GetSign.SetActive( false );
        m_HasGetSign.SetActive( false );
        m_MissSign.SetActive( false );
        m_BlackObj.SetActive( false );
        m_Today_Sign.SetActive( false );

        if ( m_Data.cloth > 0 )
        {
            DownloadManager.GetInit().LoadTexture( m_Data.cloth, ( pic ) =>
             {
                 m_IconObj.GetComponent<UITexture>().mainTexture = pic;
             } );
        }
        else
        {
            m_IconObj.GetComponent<UITexture>().mainTexture = null;
        }

        AttireTle attire = Singleton<AttireTleHelper>.InStance().FindAttireTle( m_Data.cloth );
        if ( attire != null )
        {
            m_Label_Name.text = attire.strName;
        }

        // If no mission gift activity exists, nTime stays 9999, so any gift whose time is below it
        // takes the past-day branch.
        int nTime = 9999;
        m_ActivityData = Singleton<ActivitiesHelper>.InStance().FindActivity( EAcitivityType.EActivity_MissionGift );
        if ( m_ActivityData != null )
        {
            nTime = int.Parse( m_ActivityData.flag );
        }

        // Mathf.Pow works in floats and is cast back to int: index 3 gives 8, and nGet is nonzero
        // when that bit is set in m_mask.
        int nMask = (int)Mathf.Pow( 2, m_nIndex );
        int nGet = Singleton<MissionGiftHelper>.InStance().m_mask & nMask;

        // Past days: an unset bit shows the missed marker and a set bit shows the claimed marker.
        // Neither can be clicked.
        if ( m_Data.time < nTime )
        {
            if ( nGet == 0 )
            {
                m_MissSign.SetActive( true );
            }
            else
            {
                m_HasGetSign.SetActive( true );
            }

            m_Button_BG.GetComponent<BoxCollider>().enabled = false;
        }
        else if ( m_Data.time == nTime )
        {
            // Today: if the gift's level has no mission status, the entry is darkened and locked.
            // Otherwise it is claimable unless its bit is already set.
            if ( Singleton<PlayerMissionHelper>.InStance().FindMapMissionStatus( m_Data.lv ) == null )
            {
                m_BlackObj.SetActive( true );
                m_Button_BG.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                if ( nGet == 0 )
                {
                    m_GetSign.SetActive( true );
                    m_Button_BG.GetComponent<BoxCollider>().enabled = true;
                }
                else
                {
                    m_HasGetSign.SetActive( true );
                    m_Button_BG.GetComponent<BoxCollider>().enabled = false;
                }
            }
        }
        else
        {
            // Future days are darkened and cannot be clicked.
            m_BlackObj.SetActive( true );
            m_Button_BG.GetComponent<BoxCollider>().enabled = false;
        }

        // Toggling the button off and on makes its components run OnDisable and OnEnable again
        // with the collider state set above.
        m_Button_BG.SetActive( false );
        m_Button_BG.SetActive( true );

        if ( nTime == m_Data.time )
        {
            m_Today_Sign.SetActive( true );
        }

        // Starts at once and repeats every second until OnDisable cancels it.
        InvokeRepeating( "ShowTime", 0, 1.0f );
    }

    void GetPrize()
    {
        // On success, the cloth ID from the reply is shown if it is positive. Then RefreshUI is
        // sent to m_RootObj, with no error if nothing receives it.
        Singleton<MissionGiftHelper>.InStance().OnAskGetMissionGift( m_nIndex, ( JObject resp ) =>
         {
             int result = (int)resp[ "result" ];
             if ( result == (int)E_EACT.E_EACT_SUCCEED )
             {
                 int nCloth = (int)resp["cloth"];
                 if ( nCloth > 0 )
                 {
                     ItemDesc itemGet = new ItemDesc();
                     itemGet.type = (int)EGameItemType.EITEM_TYPE_ATTIRE;
                     itemGet.FillParam( nCloth, 1 );
                     GameData.ShowItemGet( itemGet );
                 }

                 m_RootObj.SendMessage( "RefreshUI", SendMessageOptions.DontRequireReceiver );
             }
             else
             {
                 GameData.ShowNotice( result );
             }
         } );
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
        CancelInvoke( "ShowTime" );
    }

    void ShowTime()
    {
        m_Label_Limit.text = string.Empty;

        if ( m_ActivityData == null )
        {
            return;
        }

        // The flag is parsed again on every tick rather than reusing the value read in SetData.
        int nTime = int.Parse( m_ActivityData.flag );
        if ( m_Data.time < nTime )
        {
            return;
        }
        else if ( m_Data.time == nTime )
        {
            if ( Singleton<PlayerMissionHelper>.InStance().FindMapMissionStatus( m_Data.lv ) == null )
            {
                // The deadline is 23:59:59 today. Once that has passed, the label shows the
                // expiring text instead of a countdown.
                DateTime end = new DateTime( System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, 23, 59, 59 );

                if ( DateTime.Compare( end, System.DateTime.Now ) <= 0 )
                {
                    m_Label_Limit.text = "即将过期";
                }
                else
                {
                    int nTotalSeconds = (int)( end.Subtract( System.DateTime.Now ).TotalSeconds );
                    if ( nTotalSeconds < 0 )
                        nTotalSeconds = 0;

                    string content = string.Empty;
                    // Builds HH:MM:SS one digit at a time, with leading zeros. For 3725 seconds: 0
                    // and 1, a colon, 0 and 2, a colon, 0 and 5, giving 01:02:05.
                    content += ( nTotalSeconds / 36000 );
                    nTotalSeconds %= 36000;
                    content += ( nTotalSeconds / 3600 );
                    nTotalSeconds %= 3600;
                    content += ":";
                    content += ( nTotalSeconds / 600 );
                    nTotalSeconds %= 600;
                    content += ( nTotalSeconds / 60 );
                    nTotalSeconds %= 60;
                    content += ":";
                    content += ( nTotalSeconds / 10 );
                    nTotalSeconds %= 10;
                    content += ( nTotalSeconds );
                    content += "内";
                    content += "\n";
                    content += "完成第";
                    content += m_Data.lv.ToString();
                    content += "关";
                    m_Label_Limit.text = content;
                }
            }
        }
        else
        {
            DateTime end = new DateTime( System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, 23, 59, 59 );
            // A future gift opens at the end of the day before its own day. For example, gift time
            // 5 with current day 3 adds 1 day, so it opens at 23:59:59 tomorrow.
            end = end.AddDays( ( m_Data.time - nTime - 1 ) );

            if ( DateTime.Compare( end, System.DateTime.Now ) <= 0 )
            {
                m_Label_Limit.text = "即将开启";
            }
            else
            {
                int nTotalSeconds = (int)( end.Subtract( System.DateTime.Now ).TotalSeconds );
                if ( nTotalSeconds < 0 )
                    nTotalSeconds = 0;

                string content = string.Empty;
                // 172800 seconds is two days. At or above it, the label shows whole days (200000
                // seconds gives 2). Below it, the label shows an HH:MM:SS countdown whose hours
                // digits reach up to 47.
                if ( nTotalSeconds >= 172800 )
                {
                    content += ( nTotalSeconds / 86400 );
                    content += "天后开启";
                }
                else
                {
                    content += ( nTotalSeconds / 36000 );
                    nTotalSeconds %= 36000;
                    content += ( nTotalSeconds / 3600 );
                    nTotalSeconds %= 3600;
                    content += ":";
                    content += ( nTotalSeconds / 600 );
                    nTotalSeconds %= 600;
                    content += ( nTotalSeconds / 60 );
                    nTotalSeconds %= 60;
                    content += ":";
                    content += ( nTotalSeconds / 10 );
                    nTotalSeconds %= 10;
                    content += ( nTotalSeconds );
                    content += "后";
                    content += "\n";
                    content += "开启";
                }
                m_Label_Limit.text = content;
            }
        }
    }
}
