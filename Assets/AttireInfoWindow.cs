/*
 * Shows details for one attire entry. Reset(nID) looks up its table record, loads its icon
 * asynchronously, builds the description with an ownership note, and lights the level marker for
 * its level. Close plays the end animation and deletes the window half a second later.
 */
using System.Collections.Generic;
using UnityEngine;

public class AttireInfoWindow : MonoBehaviour
{
    public GameObject m_Scale_Obj;
    public GameObject m_Label_Title;
    public GameObject m_IconObj;
    public GameObject m_NameLabel;
    public GameObject m_InfoLabel;
    public List<GameObject> m_Lv_List = new List<GameObject>();

    AttireTle m_Data = new AttireTle();

    void Start()
    {
        m_Label_Title.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50326);
    }

    public void Reset(int nID)
    {
        m_Data = AttireTleHelper.InStance().FindAttireTle(nID);
        // An unknown ID hides the window and leaves the previous texts in place.
        if( null == m_Data )
        {
            this.gameObject.SetActive(false);
            return;
        }
        // Ownership is looked up by the record's item ID, not by nID; a null result adds no
        // ownership note.
        AttireInst inst = AttrireDepotHelper.InStance().FindAttireInstByID(m_Data.nItemID);
        
        DownloadManager.GetInit().LoadTexture( nID, delegate(Texture pic) {
            m_IconObj.GetComponent<UITexture>().mainTexture = pic;
        });

        m_NameLabel.GetComponent<UILabel>().text = m_Data.strName;
        
        string str = m_Data.strDesc;
        str += "\n";
        str += LanguageHelper.InStance().FindLanguage(50330);

        str += string.Format("{0}", m_Data.nMissionAcitve);

        str += LanguageHelper.InStance().FindLanguage(50331);
        str += "\n";

        if( null != inst )
        {
            if( inst.nNum > 0 )
            {
                str += "（当前已拥有）";
            }
            else
            {
                str += "（当前未拥有）";
            }
        }
        m_InfoLabel.GetComponent<UILabel>().text = str;

        for( int i=0; i < m_Lv_List.Count; i++ )
        {
            // Index i stands for level i+1, so one marker is active when nLv is between 1 and
            // Count, and none otherwise.
            if( (i+1) == m_Data.nLv )
            {
                m_Lv_List[i].SetActive( true );
            }
            else
            {
                m_Lv_List[i].SetActive( false );
            }
        }
    }

    void Close()
    {
        m_Scale_Obj.GetComponent<Animator>().Play("end");

        // The half-second delay lets the end animation play before deletion; the string must match
        // ToDelete.
        Invoke("ToDelete", 0.5f);
    }

    void ToDelete()
    {
        Base.GetInit().DeleteWindow("Panel-AttireInfo");
    }
}
