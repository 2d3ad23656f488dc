/*
 * Drives the outfit magic screen. SetSrcClothingID stores the chosen outfit ID and shows the
 * confirm button. ToMagic sends that ID to the server; on success it takes the gem cost, keeps the
 * returned item as the pending prize and hides both buttons, and after a one-second white cover
 * MagicEnd shows the result card. GetPrize announces the prize, asks for a depot refresh and calls
 * Reset to empty the screen. The three private fields carry state between these steps, so an
 * outfit must be chosen before ToMagic and a successful reply must come before GetPrize.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// Outfit magic screen: the chosen outfit on the source button, the magic for gems, the result card and
/// the prize taken into the depot.
/// </summary>
public class AttireMagicWindow : MonoBehaviour
{
    public GameObject m_Title_Label;
    public GameObject m_Src_Button;
    public GameObject m_ToMagic_Button;
    public GameObject m_GemCostLabel;
    public GameObject m_Result_Card;
    public GameObject m_Exit_Button;

    /// <summary>
    /// Filled from the reply's item in ToMagic and read by MagicEnd, which needs a template to
    /// exist for that item's ID.
    /// </summary>
    AttireTle m_MagicResult = new AttireTle();
    /// <summary>
    /// Stays 0 until SetSrcClothingID runs, and is cast to int for the request.
    /// </summary>
    uint m_nSrcID = 0;
    /// <summary>
    /// Null means there is nothing to collect. GetPrize then returns at once, and it clears the
    /// field after collecting so the prize is not announced twice.
    /// </summary>
    ItemDesc m_Prize = null;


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

        // The magic button stays hidden until an outfit is chosen.
        m_ToMagic_Button.SetActive(false);
        m_Exit_Button.SetActive(true);
    }

    void SetSrcClothingID(uint nID)
    {
        m_nSrcID = nID;
        m_Src_Button.SendMessage("SetData", (int)nID, SendMessageOptions.DontRequireReceiver);

        // 施法按钮上的确认文字写明所选时装
        m_ToMagic_Button.SetActive(true);
        m_ToMagic_Button.SendMessage("Reset", AttireTleHelper.InStance().FindAttireTle((int)nID).strName, SendMessageOptions.DontRequireReceiver);
    }

    void ToMagic()
    {
        CSAskMagicRoomExeMI req = new CSAskMagicRoomExeMI();
        req.uid = PlayerHelper.InStance().mUID;
        req.id = (int)m_nSrcID;
        UnityHttpHelper.InStance().Post(req, 10000, delegate(JObject resp)
        {
            int nResult = (int)resp["result"];
            if (nResult != (int)E_EACT.E_EACT_SUCCEED)
            {
                GameData.ShowNotice(nResult);
                return;
            }
            int nCost = (int)resp["cost"];
            // The balance is updated locally from the reported cost. For example, 100 gems and a
            // cost of 30 leaves 70.
            PlayerHelper.InStance().SetGem(PlayerHelper.InStance().GetGem() - nCost);
            m_GemCostLabel.GetComponent<UILabel>().text = nCost.ToString();

            m_Prize = resp["item"].ToObject<ItemDesc>();
            m_MagicResult = AttireTleHelper.InStance().FindAttireTle(m_Prize.GetHLex());
            // Both buttons are hidden so the magic can't be repeated or left until Reset shows
            // Exit again.
            m_ToMagic_Button.SetActive(false);
            m_Exit_Button.SetActive(false);

            // 变身闪光之后亮出结果
            Base.GetInit().GetWindow("Panel-WhiteCover").SetActive(true);
            Base.GetInit().GetWindow("Panel-WhiteCover").SendMessage("Reset", 1, SendMessageOptions.DontRequireReceiver);
            // MagicEnd runs one second later, behind the white cover.
            Invoke("MagicEnd", 1.0f);
        });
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

    // 领取:结果已由服务器放进衣橱,刷新本地衣橱并提示获得
    void GetPrize()
    {
        if (m_Prize == null)
        {
            return;
        }
        GameData.ShowItemGet(m_Prize);
        m_Prize = null;
        // The callback ignores the reply; Reset runs straight after and does not wait for it.
        AttrireDepotHelper.InStance().OnAskClothDepotPromotion(delegate(JObject resp) { });
        Reset();
    }

    // 离开:回到时装柜
    void Exit()
    {
        gameObject.SetActive(false);
        Base.GetInit().GetWindow("Panel-DepotWindow").SetActive(true);
        // RequireReceiver makes Unity log an error if the depot panel has no Reset handler.
        Base.GetInit().GetWindow("Panel-DepotWindow").SendMessage("Reset", AttireTle.EAvtPart.AVTMAX, SendMessageOptions.RequireReceiver);
    }
}
