/*
 * On click, shows a 1.5-second loading overlay, hides the world map and asks Base to delete the
 * level. 1.45 seconds later it opens the depot window with source 2 and a Reset to AVTMAX, then
 * sends Cover_Next to two cover windows.
 */
using UnityEngine;

public class WorldMapToDepot : MonoBehaviour {

    void OnClick()
    {
        SmallLoading.GetInit().Open(1.5f, true);

        Invoke("EventFun", 1.45f);
        //关闭世界地图面板，  删除关卡地图
        Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(false);

        Base.GetInit().SendMessage("DeleteLevel", SendMessageOptions.DontRequireReceiver);
    }

    void EventFun()
    {
      
        // When Panel-Cover-Achieve is active, the depot is preset to item type 0 and the DRESS
        // part; this is done before activation and Reset, so Reset sees these values.
        if (Base.GetInit().GetWindow("Panel-Cover-Achieve").activeSelf)
        {
            Base.GetInit().GetWindow("Panel-DepotWindow").GetComponent<DepotWindow>().m_nItemType = 0;
            Base.GetInit().GetWindow("Panel-DepotWindow").GetComponent<DepotWindow>().m_ePart = AttireTle.EAvtPart.DRESS;
        }

        Base.GetInit().GetWindow("Panel-DepotWindow").SetActive(true);
        // SetSource is sent before Reset, and both go by message, so a missing receiver is skipped
        // without error.
        Base.GetInit().GetWindow("Panel-DepotWindow").SendMessage("SetSource", 2, SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-DepotWindow").SendMessage("Reset", AttireTle.EAvtPart.AVTMAX, SendMessageOptions.DontRequireReceiver);

        // Both covers are sent Cover_Next on every visit, whichever path led here.
        Base.GetInit().GetWindow("Panel-Cover-Achieve").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
        //出去过交到这里的又回去的防止不回去
        Base.GetInit().GetWindow("Panel-Cover-AttireMake").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
    }
}
