/*
 * Sends the competition theme request from Theme_Join. On success, the reply's theme IDs are
 * parsed into a list and stored in Base's m_Theme_ID_Cache. The star cost window then opens,
 * unless the list is empty, in which case a notice is shown instead. Result codes 12 and 19 get
 * their own one-button cues, and any other code goes to the shared notice. Close and GetTaxis swap
 * this panel for the match entry or theme ranking panel, sending Reset to the panel that opens.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// Theme contest entry: asks for the available theme IDs, then opens the star cost window.
/// </summary>
public class AttireThemeWindow : MonoBehaviour
{
	/// <summary>
	/// Empty, so a Reset message sent to this panel has no effect here.
	/// </summary>
	void Reset()
    {
    }

    void Close()
    {
        Base.GetInit().GetWindow("Panel-Attire-Theme").SetActive(false);
        Base.GetInit().GetWindow("Panel-MatchEntryWindow").SetActive(true);
        // Reset is sent after activation, so the match entry panel is active when it receives the
        // message.
        Base.GetInit().GetWindow("Panel-MatchEntryWindow").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
    }

    void Theme_Join()
    {   
        #region Packet

        CSAskCompetitionTheme package = new CSAskCompetitionTheme();

        UnityHttpHelper.InStance().Post(package, 10000, delegate(JObject respctx) {
            int nResult = (int)respctx["result"];

            string strtheme = string.Empty;
            // Expects "themes" in every reply, even on failure; strtheme is built but not read
            // afterwards.
            JArray themes = JArray.Parse(respctx["themes"].ToString());
            for( int j=0; j< themes.Count; j++ )
            {
                strtheme += themes[j].ToString();
                strtheme += ",";
            }

            if( nResult == (int)E_EACT.E_EACT_SUCCEED )
            {
                List<int> list = new List<int>();

                // Each entry is parsed with int.Parse on its string form, so an entry that isn't
                // numeric throws. For example, a themes value of [3,7] gives the list {3, 7}.
                JArray themes2 = JArray.Parse(respctx["themes"].ToString());
                for( int j=0; j< themes2.Count; j++ )
                {
                    int nthemesID = int.Parse( themes2[j].ToString() );
                    list.Add( nthemesID );
                }
                // 缓存主题ID
                Base.GetInit().m_Theme_ID_Cache = list;
                // An empty list means no theme to join, so a notice is shown instead of the cost
                // window.
                if( list.Count == 0 )
                {
                    // The cache has already been replaced by then, so an empty reply also
                    // overwrites any earlier cached IDs.
                    Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
                    Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", LanguageHelper.InStance().FindLanguage(50363), SendMessageOptions.DontRequireReceiver);
                    return;
                }
                
                // Reached only when at least one theme ID is cached.
                Base.GetInit().GetWindow("Panel-StarCostWindow").SetActive(true);
                Base.GetInit().GetWindow("Panel-StarCostWindow").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
            }
            else if( nResult == 12 )
            {
                // Codes 12 and 19 each show a one-button cue with their own language entry,
                // instead of the shared notice.
                CueWindow.GetInit().Open(LanguageHelper.InStance().FindLanguage(50364),
                                         E_CueType.OneButton,
                                         null,
                                         null,
                                         "确定",
                                         "取消",
                                         null);
            }
            else if( nResult == 19 )
            {
                CueWindow.GetInit().Open(LanguageHelper.InStance().FindLanguage(50365),
                                         E_CueType.OneButton,
                                         null,
                                         null,
                                         "确定",
                                         "取消",
                                         null);
            }
            else
            {
                // Every code other than success, 12 and 19 lands here.
                GameData.ShowNotice(nResult);
            }
        });

        #endregion Packet
    }

    void GetTaxis()
    {
        // The theme panel is only deactivated, not deleted, before the ranking panel is shown and
        // reset.
        Base.GetInit().GetWindow("Panel-Attire-Theme").SetActive(false);
        Base.GetInit().GetWindow("Panel-Theme-Taxis").SetActive(true);
        Base.GetInit().GetWindow("Panel-Theme-Taxis").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
    }
}
