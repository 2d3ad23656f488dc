/*
 * Shows one attire entry in a list. SetAttireID loads its icon asynchronously and, from its table
 * record, sets the name and lights the marker for its level; both are cleared when no record
 * exists. SetIndex writes the position number, and SelectOne does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class Attire_Element : MonoBehaviour
{
    public GameObject m_Index_Label;

    int m_nID = 0;

    public GameObject m_IconObj;
    public GameObject m_Label_Name;

    public List<GameObject> m_Lv_List = new List<GameObject>();

    void SetAttireID( int nID )
    {
        m_nID = nID;
        DownloadManager.GetInit().LoadTexture( nID, delegate(Texture pic) {
            m_IconObj.GetComponent<UITexture>().mainTexture = pic;
        });

        AttireTle tle = AttireTleHelper.InStance().FindAttireTle(m_nID);
        
        for( int i=0; i < m_Lv_List.Count; i++ )
        {
            // The null check turns every marker off when the ID has no record.
            if( null != tle && i+1 == tle.nLv )
            {
                m_Lv_List[i].SetActive( true );
            }
            else
            {
                m_Lv_List[i].SetActive( false );
            }
        }

        if( null == tle )
        {
            m_Label_Name.GetComponent<UILabel>().text = string.Empty;
        }
        else
        {
            m_Label_Name.GetComponent<UILabel>().text = tle.strName;
        }
    }

    void SelectOne()
    {
    }

    void SetIndex( int nIndex )
    {
        this.m_Index_Label.GetComponent<UILabel>().text = string.Format("{0}",nIndex);
    }
}
