/*
 * Shows one clothing item as an icon, a name and an owned or not-owned marker. SetData fills these
 * from the attire template table and from the player's attire depot.
 */
using UnityEngine;

public class ClothElement : MonoBehaviour
{
    public UITexture mIcon;
    public UILabel mLabelName;
    public GameObject mHasGet;
    public GameObject mNoGet;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetData( int nID )
    {
        // Everything is cleared first, so a reused element shows no stale icon, name or marker
        // when a lookup finds nothing.
        mIcon.mainTexture = null;
        mLabelName.text = string.Empty;
        mHasGet.SetActive( false );
        mNoGet.SetActive( false );

        AttireTle template = Singleton<AttireTleHelper>.InStance().FindAttireTle( nID );
        if ( template != null )
        {
            mLabelName.text = template.strName;
            DownloadManager.GetInit().LoadTexture( nID, ( pic ) =>
            {
                mIcon.mainTexture = pic;
            } );
        }

        AttireInst attire = Singleton<AttrireDepotHelper>.InStance().FindAttireInstByID( nID );
        if ( attire != null )
        {
            // Neither marker shows when the depot has no entry for the ID. An entry with a count
            // of zero shows the not-owned marker.
            if ( attire.nNum > 0 )
            {
                mHasGet.SetActive( true );
            }
            else
            {
                mNoGet.SetActive( true );
            }
        }
    }
}
