/*
 * Fills an activity display from the activity's comma-separated flag string. Field 0 is the title,
 * field 2 is the content, and every field from index 3 on is a clothing ID. Those IDs dress a
 * preview figure through SendMessage and are handed one per slot to the ClothElement children in
 * mElementList.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClothShowing : MonoBehaviour
{
    public UILabel mLabelTitle;
    public UILabel mLabelContent;
    public List<GameObject> mElementList = new List<GameObject>();

    public GameObject mGirl;

    private ActivityCtx mData;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetData( EAcitivityType eType )
    {
        mData = Singleton<ActivitiesHelper>.InStance().FindActivity( eType );
        if ( mData == null )
        {
            return;
        }

        // RemoveEmptyEntries drops empty fields, so an empty field shifts every later index. The
        // flag needs at least three non-empty fields for the reads below, and field 1 is never
        // used.
        string[] values = mData.flag.Split( new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries );
        mLabelTitle.text = values[ 0 ];
        mLabelContent.text = values[ 2 ];

        List<int> clothIDArray = new List<int>();
        for ( int i = 3; i < values.Length; ++i )
        {
            // int.Parse throws on any non-numeric field from index 3 on.
            clothIDArray.Add( int.Parse( values[ i ] ) );
        }


        //展示女孩
        AvtData avatData = GameData.ConvertToAvtDataFromArray( clothIDArray );
        // The order matters: clear the figure, load the new outfit, then show it.
        // DontRequireReceiver means no error is raised when mGirl has no matching method.
        mGirl.SendMessage( "HideAll", SendMessageOptions.DontRequireReceiver );
        mGirl.SendMessage( "Reset", avatData, SendMessageOptions.DontRequireReceiver );
        mGirl.SendMessage( "ShowGirl", SendMessageOptions.DontRequireReceiver );

        // Slots past the ID count are hidden, and IDs past the slot count are not shown. For
        // example, 5 IDs and 6 slots fill slots 0 to 4 and hide slot 5.
        for ( int i = 0; i < mElementList.Count; ++i )
        {
            if ( i >= clothIDArray.Count )
            {
                mElementList[ i ].SetActive( false );
            }
            else
            {
                mElementList[ i ].SetActive( true );
                mElementList[ i ].GetComponent<ClothElement>().SetData( clothIDArray[ i ] );
            }
        }
    }
}
