/*
 * Recharge activity panel. Each time it is enabled, it dresses a preview figure in a fixed outfit.
 * ToMall closes the activity and world map windows and opens the mall on its recommended view,
 * then sends it a pay event.
 */
using UnityEngine;
using System.Collections.Generic;

public class HuoDong_CashRecharge : MonoBehaviour
{
    public GameObject m_Girl_Obj;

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
        ShowGirl();
    }

    void ToMall()
    {
        // The activity panel is deactivated, then deleted. The world map is only hidden, and Base
        // gets DeleteLevel before the mall is shown.
        Base.GetInit().GetWindow( "Panel-HuoDong" ).SetActive( false );
        Base.GetInit().DeleteWindow( "Panel-HuoDong" );

        Base.GetInit().GetWindow( "Panel-WorldMapWindow" ).SetActive( false );
        Base.GetInit().SendMessage( "DeleteLevel", SendMessageOptions.DontRequireReceiver );

        Base.GetInit().GetWindow( "Panel-MallWindow" ).SetActive( true );
        // Reset selects the Mall_Commend view before PayEvent is sent to the same window.
        Base.GetInit().GetWindow( "Panel-MallWindow" ).SendMessage( "Reset", EUI_Type.Mall_Commend, SendMessageOptions.DontRequireReceiver );
        Base.GetInit().GetWindow( "Panel-MallWindow" ).SendMessage( "PayEvent", SendMessageOptions.DontRequireReceiver );
    }

    void ShowGirl()
    {
        // These attire IDs make up the fixed outfit. ConvertToAvtDataFromArray turns them into the
        // avatar data passed with Reset.
        List<int> clothIDArray = new List<int>();
        clothIDArray.Add( 1148 );
        clothIDArray.Add( 7099 );
        clothIDArray.Add( 8064 );
        clothIDArray.Add( 5094 );
        clothIDArray.Add( 6108 );

        AvtData m_AvatData = GameData.ConvertToAvtDataFromArray( clothIDArray );
        m_Girl_Obj.SendMessage( "HideAll", SendMessageOptions.DontRequireReceiver );
        m_Girl_Obj.SendMessage( "Reset", m_AvatData, SendMessageOptions.DontRequireReceiver );
        m_Girl_Obj.SendMessage( "ShowGirl", SendMessageOptions.DontRequireReceiver );
    }
}
