/*
 * Clothing activity panel. On each enable, it reads the activity for the inspector-chosen mType
 * and shows flag field 0 as the title and field 1 as the content. It then dresses the preview
 * figure in the IDs from field 3 onward.
 */
using UnityEngine;
using System.Collections.Generic;

public class HuoDong_Cloth : MonoBehaviour
{
    public GameObject mGirl;

    public UILabel mLabelTitle;
    public UILabel mLabelContent;

    public EAcitivityType mType = EAcitivityType.EActivity_AUTOMAX;

    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        // Labels are cleared first, so if no activity is found they stay blank while the figure
        // keeps its previous outfit.
        mLabelTitle.text = string.Empty;
        mLabelContent.text = string.Empty;

        ActivityCtx activityData = Singleton<ActivitiesHelper>.InStance().FindActivity( mType );
        if ( activityData == null )
            return;

        string[] values = activityData.flag.Split( new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries );
        mLabelTitle.text = values[ 0 ];
        mLabelContent.text = values[ 1 ];

        List<int> clothIDArray = new List<int>();
        // Field 2 is skipped. int.Parse throws on any non-numeric field from index 3 on.
        for ( int i = 3; i < values.Length; ++i )
        {
            clothIDArray.Add( int.Parse( values[ i ] ) );
        }

        //展示女孩
        AvtData avatData = GameData.ConvertToAvtDataFromArray( clothIDArray );
        
        mGirl.SendMessage( "HideAll", SendMessageOptions.DontRequireReceiver );
        mGirl.SendMessage( "Reset", avatData, SendMessageOptions.DontRequireReceiver );
        mGirl.SendMessage( "ShowGirl", SendMessageOptions.DontRequireReceiver );
    }
}
