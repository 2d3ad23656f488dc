/*
 * On click, opens a 1.5-second loading overlay, hides the world map window and asks Base to delete
 * the level. After 1.45 seconds it shows and resets the AinShop window and scene and advances the
 * Panel-Cover-ToAinShop cover.
 */
using UnityEngine;

public class WorldMapToAinShop : MonoBehaviour {

    void OnClick()
    {
        SmallLoading.GetInit().Open(1.5f, true);

        // The delay is just under the overlay's 1.5 seconds, so the shop is set up while the
        // overlay still covers the screen; Invoke only queues the call.
        Invoke("EventFun",1.45f);
        //关闭世界地图面板，  删除关卡地图
        Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(false);
        Base.GetInit().SendMessage("DeleteLevel", SendMessageOptions.DontRequireReceiver);
    }

    void EventFun()
    {
        Base.GetInit().GetWindow("Panel-AinShop").SetActive(true);
        Base.GetInit().GetWindow("Panel-AinShop").SendMessage("Reset",SendMessageOptions.DontRequireReceiver);

        Base.GetInit().GetScene("AinShop-Scene").SetActive(true);
        Base.GetInit().GetScene("AinShop-Scene").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);

        Base.GetInit().GetWindow("Panel-Cover-ToAinShop").SendMessage("Cover_Next",SendMessageOptions.DontRequireReceiver);
    }
}
