/*
 * Fills the confirm label with a language-table message followed by the given attire name, on a
 * Reset message.
 */
using UnityEngine;

public class AttireMagicConfirm : MonoBehaviour
{
    public GameObject m_Info_Label;

    void Reset(string strName)
    {
        m_Info_Label.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50362);
        m_Info_Label.GetComponent<UILabel>().text += string.Format("{0}", strName);
    }

}
