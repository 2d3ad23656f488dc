/*
 * Two first-charge reward slots, each with one attire item shown by name in two labels and by
 * icon, plus a claim button. OnEnable fetches store content first if StoreHelper's list is empty,
 * otherwise it refreshes at once. RefreshUI marks a slot as claimed when PlayerHelper's
 * mLadiesWealFlag holds its weal ID: 5000 for slot 0 and 5001 for slot 1. Get_0 and Get_1 start a
 * payment while mPayRmbNewVer is below 100 or 600. Otherwise they claim the weal prize, add and
 * show each prize, record the weal ID and refresh.
 */
using UnityEngine;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class FirstChargeWindow : MonoBehaviour
{
    /// <summary>
    /// Attire template IDs of the two reward items, set in the inspector.
    /// </summary>
    public int m_nItem_ID_0;
    public int m_nItem_ID_1;

    public GameObject m_Button_Get_0;
    public GameObject m_Button_Get_1;

    public UILabel m_Label_Get_0;
    public UILabel m_Label_Get_1;

    public UILabel m_Label_Name_0_0;
    public UILabel m_Label_Name_0_1;
    public UILabel m_Label_Name_1_0;
    public UILabel m_Label_Name_1_1;

    public GameObject m_Icon_0;
    public GameObject m_Icon_1;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        if ( Singleton<StoreHelper>.InStance().mStoreItems.Count == 0 )
        {
            // If the fetch fails, a notice is shown and RefreshUI is not called, so the window
            // keeps whatever it showed before.
            Singleton<StoreHelper>.InStance().OnAskStoreContent(( JObject resp ) =>
            {
                int result = (int)resp[ "result" ];

                if ( result == (int)E_EACT.E_EACT_SUCCEED )
                {
                    RefreshUI();
                }
                else
                {
                    GameData.ShowNotice( result );
                }
            } );
        }
        else
        {
            RefreshUI();
        }
    }

    void RefreshUI()
    {
        // Reset first, so a missing template leaves empty labels and a hidden icon instead of old
        // content.
        m_Label_Name_0_0.text = string.Empty;
        m_Label_Name_0_1.text = string.Empty;
        m_Label_Name_1_0.text = string.Empty;
        m_Label_Name_1_1.text = string.Empty;
        m_Icon_0.SetActive( false );
        m_Icon_1.SetActive( false );

        AttireTle attire_item_0 = Singleton<AttireTleHelper>.InStance().FindAttireTle( m_nItem_ID_0 );
        if ( attire_item_0 != null )
        {
            m_Label_Name_0_0.text = string.Format( "{0}", attire_item_0.strName );
            m_Label_Name_0_1.text = string.Format( "{0}", attire_item_0.strName );
            m_Icon_0.SetActive( true );
            DownloadManager.GetInit().LoadTexture( attire_item_0.nItemID, ( pic ) =>
            {
                m_Icon_0.GetComponent<UITexture>().mainTexture = pic;
            } );
        }


        AttireTle attire_item_1 = Singleton<AttireTleHelper>.InStance().FindAttireTle( m_nItem_ID_1 );
        if ( attire_item_1 != null )
        {
            m_Label_Name_1_0.text = string.Format( "{0}", attire_item_1.strName );
            m_Label_Name_1_1.text = string.Format( "{0}", attire_item_1.strName );
            m_Icon_1.SetActive( true );
            DownloadManager.GetInit().LoadTexture( attire_item_1.nItemID, ( pic ) =>
            {
                m_Icon_1.GetComponent<UITexture>().mainTexture = pic;
            } );
        }

        // 5000 is the weal ID that Get_0 sends and records after a successful claim.
        if ( Singleton<PlayerHelper>.InStance().mLadiesWealFlag.Contains( 5000 ) )
        {
            m_Label_Get_0.text = "已领取";
            m_Button_Get_0.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            m_Label_Get_0.text = "领取";
            m_Button_Get_0.GetComponent<BoxCollider>().enabled = true;
        }
        // Toggling the button off and on makes its components run OnDisable and OnEnable again
        // with the new label and collider state.
        m_Button_Get_0.SetActive( false );
        m_Button_Get_0.SetActive( true );

        if ( Singleton<PlayerHelper>.InStance().mLadiesWealFlag.Contains( 5001 ) )
        {
            m_Label_Get_1.text = "已领取";
            m_Button_Get_1.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            m_Label_Get_1.text = "领取";
            m_Button_Get_1.GetComponent<BoxCollider>().enabled = true;
        }
        m_Button_Get_1.SetActive( false );
        m_Button_Get_1.SetActive( true );
    }

    void Get_0()
    {
        // Below 100 the button opens payment for pay info 2 instead of claiming. If GetPayInfo
        // returns null, the click does nothing.
        if ( Singleton<PlayerHelper>.InStance().mPayRmbNewVer < 100 )
        {
            RMBGoodsCtx payinfo = null;
            payinfo = QuickBuyWindow.GetPayInfo( 2 );
            if ( payinfo != null )
                ShareManager.GetInit().Pay_360( payinfo.price, payinfo.id, 1 );
        }
        else
        {
            CSAskWealGiftPrize request = new CSAskWealGiftPrize();
            request.wealid = 5000;
            UnityHttpHelper.InStance().Post( request, 10000, ( JObject resp ) =>
            {
                // Only success is handled. Any other result shows no notice and leaves the UI
                // unchanged.
                int result = (int)resp[ "result" ];

                if ( result == (int)E_EACT.E_EACT_SUCCEED )
                {
                    // Each prize is an object with integer type and param fields. Each one is
                    // added to the player and shown in turn.
                    JArray prizes = JArray.Parse( resp[ "prizes" ].ToString() );

                    for ( int i = 0; i < prizes.Count; ++i )
                    {
                        ItemDesc itemGet = new ItemDesc();
                        itemGet.type = (int)prizes[ i ][ "type" ];
                        itemGet.param = (int)prizes[ i ][ "param" ];

                        Singleton<PlayerHelper>.InStance().AddItem( itemGet );
                        GameData.ShowItemGet( itemGet );
                    }

                    // Recording the weal ID locally lets the following RefreshUI show slot 0 as
                    // claimed without asking the server again.
                    Singleton<PlayerHelper>.InStance().mLadiesWealFlag.Add( 5000 );

                    RefreshUI();
                }
            } );
        }
    }

    void Get_1()
    {
        // Same flow as Get_0, but with a threshold of 600, pay info 3 and weal ID 5001.
        if ( Singleton<PlayerHelper>.InStance().mPayRmbNewVer < 600 )
        {
            RMBGoodsCtx payinfo = null;
            payinfo = QuickBuyWindow.GetPayInfo( 3 );
            if ( payinfo != null )
                ShareManager.GetInit().Pay_360( payinfo.price, payinfo.id, 1 );
        }
        else
        {
            CSAskWealGiftPrize request = new CSAskWealGiftPrize();
            request.wealid = 5001;
            UnityHttpHelper.InStance().Post( request, 10000, ( JObject resp ) =>
            {
                int result = (int)resp[ "result" ];

                if ( result == (int)E_EACT.E_EACT_SUCCEED )
                {
                    JArray prizes = JArray.Parse( resp[ "prizes" ].ToString() );

                    for ( int i = 0; i < prizes.Count; ++i )
                    {
                        ItemDesc itemGet = new ItemDesc();
                        itemGet.type = (int)prizes[ i ][ "type" ];
                        itemGet.param = (int)prizes[ i ][ "param" ];

                        Singleton<PlayerHelper>.InStance().AddItem( itemGet );
                        GameData.ShowItemGet( itemGet );
                    }

                    Singleton<PlayerHelper>.InStance().mLadiesWealFlag.Add( 5001 );

                    RefreshUI();
                }
            } );
        }
    }

    void Close()
    {
        Base.GetInit().DeleteWindow( "Panel-FirstChargeWindow" );
    }
}
