/*
 * Shows the title and content fields of an activity's comma-separated flag for the
 * inspector-chosen mType, once in Start. If no such activity exists, both labels stay empty.
 */
using UnityEngine;

public class HuoDong_Other : MonoBehaviour
{
    public UILabel mLabelTitle;
    public UILabel mLabelContent;

    public EAcitivityType mType = EAcitivityType.EActivity_AUTOMAX;

    // Use this for initialization
    void Start()
    {
        mLabelTitle.text = string.Empty;
        mLabelContent.text = string.Empty;

        ActivityCtx activityData = Singleton<ActivitiesHelper>.InStance().FindActivity( mType );
        if ( activityData == null )
            return;

        // Needs at least two non-empty fields, since empty entries are dropped before indexing.
        string[] values = activityData.flag.Split( new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries );
        mLabelTitle.text = values[ 0 ];
        mLabelContent.text = values[ 1 ];
    }
}
