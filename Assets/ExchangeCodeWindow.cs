/*
 * Redemption-code window. Start fills the static labels from language entries and OnEnable clears
 * the entered code. GetPrize sends the code as a CSAskUseDCode request: on success each prize in
 * the reply is added to the player's items and shown, on failure the result code is shown as a
 * notice, and both outcomes are reported as statistics events.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

public class ExchangeCodeWindow : MonoBehaviour
{
    public GameObject m_Label_Title;
    public GameObject m_Label_Tip_0;
    public GameObject m_Label_Tip_1;
    public GameObject m_Label_GetPrize;
    public GameObject m_Label_Entry;

	// Use this for initialization
	void Start () 
    {
        m_Label_Title.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50078);
        m_Label_Tip_0.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50079);
        m_Label_Tip_1.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50080);
        m_Label_GetPrize.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50081);

	}

    // Update is called once per frame
    void Update () 
    {

	}


#region UIWindow

    /// <summary>
    /// Runs on every activation, so a reopened window never keeps the previous code.
    /// </summary>
    private void OnEnable()
    {
        // 清空一下
        m_Label_Entry.GetComponent<UILabel>().text = string.Empty;
    }

    private void GetPrize()
    {
        string entry = m_Label_Entry.GetComponent<UILabel>().text;
        // An empty entry never reaches the server; the confirm window is shown instead, with a
        // language message sent through its Reset.
        if (entry.Length == 0)
        {
            Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", Singleton<LanguageHelper>.InStance().FindLanguage(50082), SendMessageOptions.RequireReceiver);
            return;

        }

        CSAskUseDCode req = new CSAskUseDCode();
        req.code = entry;

        UnityHttpHelper.InStance().Post(req, 10000, (resp) => {
            int nRet = (int)resp["result"];
            if (nRet == (int)NoticeType.Notice_Success)
            {
                // 道具掉落表现
                StatAgent.onEvent(((int)EStatisticalEvent.EveExcodeSuccess).ToString());
                // Each prize needs type and param fields holding integer strings; int.Parse throws
                // otherwise.
                JArray prizes = JArray.Parse(resp["prizes"].ToString());
                for (int nIndex = 0; nIndex < prizes.Count; nIndex++)
                {
                    ItemDesc item = new ItemDesc();
                    item.type = int.Parse(prizes[nIndex]["type"].ToString());
                    item.param = int.Parse(prizes[nIndex]["param"].ToString());

                    // Each prize is added to the player's items before its get effect is shown.
                    Singleton<PlayerHelper>.InStance().AddItem(item);

                    GameData.ShowItemGet(item);
                }

            }
            else
            {
                StatAgent.onEvent(((int)EStatisticalEvent.EveExcodeFail).ToString());
                GameData.ShowNotice(nRet);
            }
        });

    }

    /// <summary>
    /// Deactivates the window, then deletes it through the window manager.
    /// </summary>
    private void Close()
    {
        Base.GetInit().GetWindow("Panel-ExchangeCodeWindow").SetActive(false);
        Base.GetInit().DeleteWindow("Panel-ExchangeCodeWindow");
    }

#endregion
};
