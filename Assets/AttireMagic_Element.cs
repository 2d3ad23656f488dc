/*
 * Displays one attire slot. SetData stores the ID, asks a component on the same object to load the
 * clothing through LoadClothingRes, and fills in the name and level marker. When resources arrive,
 * SetClothingResource rebuilds the front and back sprites: it fits the union of their rectangles
 * into m_ftWidth by m_ftHeight with one uniform scale and places them around m_Attire_Point.
 * SetIconToNull clears all of this and resets the ID to 0. A click opens the try-on panel with
 * that single item on the player's face, but only when try-on is enabled and an ID is set; outside
 * the editor it also needs VIP level 4.
 */
using System.Collections.Generic;
using UnityEngine;

public class AttireMagic_Element : MonoBehaviour
{
    GameObject m_Clothing_Obj_Front;
    GameObject m_Clothing_Obj_Back;
    public GameObject m_Attire_Point;
    public GameObject m_Name_Label;

    public GameObject m_Label_Tip;

    public float m_ftWidth = 200f;
    public float m_ftHeight = 200f;

    /// <summary>
    /// Selects the tip text in Start and decides whether OnClick opens the try-on panel.
    /// </summary>
    public bool m_bTryOn = true;

    /// <summary>
    /// 0 means the slot is empty; OnClick ignores clicks while it is 0.
    /// </summary>
    int m_nAttireID = 0;

    public List<GameObject> m_Lv_List = new List<GameObject>();

    void Start()
    {
        if( m_bTryOn )
        {
            m_Label_Tip.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50359);
        }
        else
        {
            m_Label_Tip.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50360);
        }
    }

    void SetData( int nID )
    {
        m_nAttireID = nID;
        // Sent before the table lookup, so resources load even without a record; in that case the
        // name and markers keep their previous state.
        this.SendMessage("LoadClothingRes", nID, SendMessageOptions.DontRequireReceiver);

        AttireTle tle = AttireTleHelper.InStance().FindAttireTle(nID);
        if( null == tle )
        {
            return;
        }
        m_Name_Label.GetComponent<UILabel>().text = tle.strName;

        for( int i=0; i < m_Lv_List.Count; i++ )
        {
            if( i+1 == tle.nLv )
            {
                m_Lv_List[i].SetActive( true );
            }
            else
            {
                m_Lv_List[i].SetActive( false );
            }
        }
    }

    void SetIconToNull()
    {
        if( null != m_Clothing_Obj_Front )
        {
            GameObject.Destroy( m_Clothing_Obj_Front );
            m_Clothing_Obj_Front = null;
        }
        if( null != m_Clothing_Obj_Back )
        {
            GameObject.Destroy( m_Clothing_Obj_Back );
            m_Clothing_Obj_Back = null;
        }

        m_Name_Label.GetComponent<UILabel>().text = string.Empty;

        for( int i=0; i < m_Lv_List.Count; i++ )
        {
            m_Lv_List[i].SetActive( false );
        }

        m_nAttireID = 0;
    }

    void SetClothingResource( ClothingResInfo info )
    {
        if( null != m_Clothing_Obj_Front )
        {
            GameObject.Destroy( m_Clothing_Obj_Front );
            m_Clothing_Obj_Front = null;
        }
        if( null != m_Clothing_Obj_Back )
        {
            GameObject.Destroy( m_Clothing_Obj_Back );
            m_Clothing_Obj_Back = null;
        }

        Object prefab0 = info.prefab_0;
        Object prefab1 = info.prefab_1;
        ClothingOffset offset0 = info.offset_0;
        ClothingOffset offset1 = info.offset_1;

        float fScale = 1.0f;

        // The box starts inverted, with left and top at int.MaxValue and right and bottom at 0, so
        // the first valid rectangle sets it. A rectangle with zero width or height is skipped.
        int nLeft = int.MaxValue;
        int nTop = int.MaxValue;
        int nRight = 0;
        int nBottom = 0;
        int nWidth = 0;
        int nHeight = 0;
        if( offset0.nWidth > 0 && offset0.nHeight > 0 )
        {
            if( nLeft > offset0.nLeft )
            {
                nLeft = offset0.nLeft;
            }
            if( nTop > offset0.nTop )
            {
                nTop = offset0.nTop;
            }

            if( nRight < offset0.nLeft + offset0.nWidth )
            {
                nRight = offset0.nLeft + offset0.nWidth;
            }
            if( nBottom < offset0.nTop + offset0.nHeight )
            {
                nBottom = offset0.nTop + offset0.nHeight;
            }
        }

        if( offset1.nWidth > 0 && offset1.nHeight > 0 )
        {
            if( nLeft > offset1.nLeft )
            {
                nLeft = offset1.nLeft;
            }
            if( nTop > offset1.nTop )
            {
                nTop = offset1.nTop;
            }

            if( nRight < offset1.nLeft + offset1.nWidth )
            {
                nRight = offset1.nLeft + offset1.nWidth;
            }
            if( nBottom < offset1.nTop + offset1.nHeight )
            {
                nBottom = offset1.nTop + offset1.nHeight;
            }
        }
        // For example, front at (10,20) sized 100x300 and back at (0,50) sized 150x200 give a box
        // from (0,20) to (150,320), which is 150 by 300.
        nWidth = nRight - nLeft;
        nHeight = nBottom - nTop;
        
        // 等比缩放到指定范围
        if( nWidth > (int)m_ftWidth )
        {
            // The scale only shrinks, never enlarges, and the smaller ratio wins. With a 200x200
            // limit, the box of 150 by 300 passes on width, and the height check sets fScale to
            // 200/300, about 0.667.
            if( fScale > (m_ftWidth/nWidth) )
            {
                fScale = m_ftWidth / nWidth;
            }
        }
        if( nHeight > (int)m_ftHeight )
        {
            if( fScale > (m_ftHeight/nHeight) )
            {
                fScale = m_ftHeight / nHeight;
            }
        }

        // 处理坐标
        Vector3 point = m_Attire_Point.transform.position;
        // Moves point to the box's top-left corner, half the scaled size left and up from the
        // anchor, with the same fixed factor on both axes.
        point.x -= ( nWidth * fScale ) * 0.5f * 0.001041667f;
        point.y += ( nHeight * fScale ) * 0.5f * 0.001041667f;

        if( null != prefab0 )
        {
            Vector3 adjustP = point;
            // Each sprite is shifted by its own offset from the box corner at the same scale; y is
            // subtracted, so a larger top offset places the sprite lower.
            adjustP.x += ( offset0.nLeft - nLeft ) * fScale * 0.001041667f;
            adjustP.y -= ( offset0.nTop - nTop ) * fScale * 0.001041667f;
            m_Clothing_Obj_Front = (GameObject)GameObject.Instantiate( prefab0, adjustP, Quaternion.identity );
            // The texture gets the scaled rectangle size truncated to int, and the sprite is
            // parented under the anchor after being placed in world space.
            m_Clothing_Obj_Front.GetComponent<UITexture>().width = (int)(offset0.nWidth*fScale);
            m_Clothing_Obj_Front.GetComponent<UITexture>().height = (int)(offset0.nHeight*fScale);
            m_Clothing_Obj_Front.transform.parent = m_Attire_Point.transform;
        }
        if( null != prefab1 )
        {
            Vector3 adjustP = point;
            adjustP.x += ( offset1.nLeft - nLeft ) * fScale * 0.001041667f;
            adjustP.y -= ( offset1.nTop - nTop ) * fScale * 0.001041667f;
            m_Clothing_Obj_Back = (GameObject)GameObject.Instantiate( prefab1, adjustP, Quaternion.identity );
            m_Clothing_Obj_Back.GetComponent<UITexture>().width = (int)(offset1.nWidth*fScale);
            m_Clothing_Obj_Back.GetComponent<UITexture>().height = (int)(offset1.nHeight*fScale);
            m_Clothing_Obj_Back.transform.parent = m_Attire_Point.transform;
        }
    }

    void OnClick()
    {
        if( !m_bTryOn )
        {
            return;
        }

        if( 0 == m_nAttireID )
        {
            return;
        }

        // The VIP check is skipped in the editor; elsewhere, players below VIP level 4 get a
        // notice and no try-on.
        if( Application.isEditor )
        {
        }
        else if( PlayerHelper.InStance().mVipLev < 4 )
        {
            Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", LanguageHelper.InStance().FindLanguage(50358), SendMessageOptions.DontRequireReceiver);
            return;
        }

        List<int> id_list = new List<int>();
        id_list.Add( m_nAttireID );

        // The shared converter turns the single ID into avatar data, then the face fields are
        // copied from the player so only the item changes.
        AvtData avt = GameData.ConvertToAvtDataFromArray(id_list);
        avt.nEye_ID = PlayerHelper.InStance().mEyes;
        avt.nMouth_ID = PlayerHelper.InStance().mMouth;
        avt.nTattoo_ID = PlayerHelper.InStance().mAdorn;

        Base.GetInit().GetWindow("Panel-TryOnWindow").SetActive(true);
        // Existing attire is removed before Reset, and the ID is also sent on its own through
        // SetAttireID.
        Base.GetInit().GetWindow("Panel-TryOnWindow").GetComponent<ClothingManager>().DeleteAttire(true);
        Base.GetInit().GetWindow("Panel-TryOnWindow").SendMessage("Reset", avt, SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-TryOnWindow").SendMessage("SetAttireID", m_nAttireID, SendMessageOptions.DontRequireReceiver);
    }
}
