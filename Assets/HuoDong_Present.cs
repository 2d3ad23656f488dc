/*
 * Gift activity panel. Each time it is enabled, it dresses a preview figure in a fixed five-piece
 * outfit. ToMall closes the activity and world map windows and opens the mall on its present view.
 */
using UnityEngine;
using System.Collections.Generic;

public class HuoDong_Present : MonoBehaviour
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
        // Unlike the recharge panel, no PayEvent follows this Reset.
        Base.GetInit().GetWindow( "Panel-MallWindow" ).SendMessage( "Reset", EUI_Type.Mall_Present, SendMessageOptions.DontRequireReceiver );
    }

    void ShowGirl()
    {
        // These attire IDs make up the fixed outfit, converted to avatar data for Reset. The
        // figure is cleared before the outfit loads, then shown.
        List<int> clothIDArray = new List<int>();
        clothIDArray.Add( 7101 );
        clothIDArray.Add( 1150 );
        clothIDArray.Add( 10038 );
        clothIDArray.Add( 6110 );
        clothIDArray.Add( 14049 );

        AvtData avtData = GameData.ConvertToAvtDataFromArray( clothIDArray );
        m_Girl_Obj.SendMessage( "HideAll", SendMessageOptions.DontRequireReceiver );
        m_Girl_Obj.SendMessage( "Reset", avtData, SendMessageOptions.DontRequireReceiver );
        m_Girl_Obj.SendMessage( "ShowGirl", SendMessageOptions.DontRequireReceiver );
    }
}
