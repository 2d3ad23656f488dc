/*
 * Main entry window for the match. Start sets the localized title and wires the close and
 * outfit-selection buttons. Closing shows the small loading overlay and, after a delay, deletes
 * this window and returns to the world map. The open methods hide this window and show an outfit
 * panel.
 */
using UnityEngine;

/// <summary>
/// 决赛主界面
/// </summary>

public class MatchEntryWindow : MonoBehaviour
{
    public UILabel mLabelTitle;
    public GameObject mButtonClose;        //关闭按钮
    public GameObject mButtonBeauty;       //选套装按钮
    public GameObject mButtonDisplay;      //设计展示按钮
    public GameObject mButtonTheme;        //主题模拟按钮

    void Start()
    {
        mLabelTitle.text = Singleton<LanguageHelper>.InStance().FindLanguage(50148);
        UIEventListener.Get(mButtonClose).onClick = Close;
        UIEventListener.Get(mButtonBeauty).onClick = Beauty_Open;
    }

    //点击关闭
    void Close(GameObject go)
    {
        SmallLoading.GetInit().Open(5.0f, true);
        // ToWorldMap is invoked by name 1.45 seconds later, so renaming that method breaks this
        // call.
        Invoke("ToWorldMap", 1.45f);
    }

    //回到世界地图
    void ToWorldMap()
    {
        Base.GetInit().DeleteWindow("Panel-MatchEntryWindow");
        // The world map is activated before Reset is sent, since Unity's SendMessage does not
        // reach inactive objects.
        Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-WorldMapWindow").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().SendMessage("ChangeLevel", SendMessageOptions.DontRequireReceiver);
    }

    void Beauty_Open(GameObject go)
    {
        Base.GetInit().GetWindow("Panel-MatchEntryWindow").SetActive(false);
        Base.GetInit().GetWindow("Panel-Attire-Beauty").SetActive(true);
    }

    void Display_Open(GameObject go)
    {
        Base.GetInit().GetWindow("Panel-MatchEntryWindow").SetActive(false);
        Base.GetInit().GetWindow("Panel-Attire-Display").SetActive(true);
        // Each panel is activated before it is sent Reset, for the same reason as in ToWorldMap.
        Base.GetInit().GetWindow("Panel-Attire-Display").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-PrizeTip-Display").SetActive(true);
        Base.GetInit().GetWindow("Panel-PrizeTip-Display").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
    }

    void Theme_Open(GameObject go)
    {
        Base.GetInit().GetWindow("Panel-MatchEntryWindow").SetActive(false);
        Base.GetInit().GetWindow("Panel-Attire-Theme").SetActive(true);
        Base.GetInit().GetWindow("Panel-Attire-Theme").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-PrizeTip-Theme").SetActive(true);
        Base.GetInit().GetWindow("Panel-PrizeTip-Theme").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
        // The theme path also sends Cover_Next to the cover panel, which is not activated here and
        // so must already be active to receive it.
        Base.GetInit().GetWindow("Panel-Cover-ToTheme").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
    }
}
