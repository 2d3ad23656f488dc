using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Outfit magic screen; this code only resets the cards and shows the result.
/// </summary>
public class AttireMagicWindow : MonoBehaviour
{
    public GameObject m_Title_Label;
    public GameObject m_Src_Button;
    public GameObject m_ToMagic_Button;
    public GameObject m_GemCostLabel;
    public GameObject m_Result_Card;
    public GameObject m_Exit_Button;

    AttireTle m_MagicResult = new AttireTle();


    public List<GameObject> m_Card_List = new List<GameObject>();
    
    void Start()
    {
    }

    void Reset()
    {
        // Each card is briefly activated so SendMessage can reach it, since inactive objects get
        // no messages, then hidden again.
        for(int i=0; i<m_Card_List.Count;i++ )
        {
            m_Card_List[i].SetActive(true);
            m_Card_List[i].SendMessage("SetIconToNull", SendMessageOptions.DontRequireReceiver);
            m_Card_List[i].SetActive(false);
        }

        m_Result_Card.SetActive(true);
        m_Result_Card.SendMessage("SetIconToNull", SendMessageOptions.DontRequireReceiver);
        m_Result_Card.SetActive(false);

        m_Src_Button.SetActive(true);
        m_Src_Button.SendMessage("SetIconToNull", SendMessageOptions.DontRequireReceiver);

        m_ToMagic_Button.SetActive(false);
        m_Exit_Button.SetActive(true);
    }

    void SetSrcClothingID(uint nID)
    {
    }

    void ToMagic()
    {
    }

    void MagicEnd()
    {
        // Candidate cards are hidden so only the result card is left on screen.
        for( int i=0; i<m_Card_List.Count;i++ )
        {
            m_Card_List[i].SetActive(false);
        }

        m_Result_Card.SetActive(true);
        m_Result_Card.SendMessage("SetData", m_MagicResult.nItemID, SendMessageOptions.DontRequireReceiver);
    }

    void GetPrize()
    {
    }
}
