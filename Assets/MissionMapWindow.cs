/*
 * Asks the server for the current map's chests, labels each chest button with its state, and on a
 * click opens the preview window with that chest's prizes and condition. The reply array is kept
 * in m_Boxes, and button i stands for box i, so OpenBox finds the box by the button's position in
 * m_BoxList.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;

/// <summary>
/// The chests of the current map, shown with the map's level (Base's ChangeLevel): each chest's state
/// from the server; a click opens its preview (Panel-BoxPreviewWindow) with its prizes and condition.
/// </summary>
public class MissionMapWindow : MonoBehaviour
{
    public List<GameObject> m_BoxList = new List<GameObject>();

    // 服务器下发的宝箱:{id, type, need, s, lock, get, prizes:[{type, param}]}
    private JArray m_Boxes = new JArray();

    public void RefreshBox()
    {
        CSAskMapChest req = new CSAskMapChest();
        req.uid = Singleton<PlayerHelper>.InStance().mUID;
        req.map = Singleton<PlayerHelper>.InStance().nMap;
        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
        {
            // 回复到达前已离开世界地图,宝箱窗口已随关卡删除
            if (this == null)
            {
                return;
            }
            int nResult = (int)resp["result"];
            if (nResult != (int)E_EACT.E_EACT_SUCCEED)
            {
                GameData.ShowNotice(nResult);
                return;
            }
            m_Boxes = (JArray)resp["boxes"];
            // Buttons beyond the reply's box count are hidden: with five buttons and three boxes,
            // buttons 3 and 4 are switched off.
            for (int i = 0; i < m_BoxList.Count; i++)
            {
                if (i >= m_Boxes.Count)
                {
                    m_BoxList[i].SetActive(false);
                    continue;
                }
                m_BoxList[i].SetActive(true);
                string strState = "可领取";
                // Lock is checked before get, so a locked box reads as locked even if its get flag
                // is 1, and only a box with neither flag set keeps the claimable label.
                if ((int)m_Boxes[i]["lock"] == 1)
                {
                    strState = "未解锁";
                }
                else if ((int)m_Boxes[i]["get"] == 1)
                {
                    strState = "已领取";
                }
                m_BoxList[i].GetComponent<UILabel>().text = strState;
            }
        });
    }

    void OpenBox(GameObject go)
    {
        JToken box = m_Boxes[m_BoxList.IndexOf(go)];
        List<ItemDesc> prizes = new List<ItemDesc>();
        foreach (JToken p in box["prizes"])
        {
            prizes.Add(new ItemDesc() { type = (int)p["type"], param = (int)p["param"] });
        }
        Base.GetInit().GetWindow("Panel-BoxPreviewWindow").SetActive(true);
        // The preview gets the lock and get flags as booleans, plus the box's type, need, s and id
        // values as the server sent them.
        Base.GetInit().GetWindow("Panel-BoxPreviewWindow").GetComponent<BoxPreviewWindow>().SetData(prizes,
            (int)box["lock"] == 1, (int)box["get"] == 1, (int)box["type"], (int)box["need"], (int)box["s"], (int)box["id"]);
    }
}
