/*
 * On click, picks how to open the forum. On Android it calls an activity method for one platform
 * name, opens a web page for another, and shows a not-yet-available notice for the rest. On other
 * platforms it shows a language-table notice.
 */
using UnityEngine;

public class BBS_Open : MonoBehaviour
{
    void OnClick()
    {
        if( Application.platform == RuntimePlatform.Android )
        {
            if( "uc" == ServerInfo.GetInit().CurPlatformName )
            {
                if( !Application.isEditor )
                {
                    // Gets the standard UnityPlayer currentActivity and calls its Java method
                    // OpenBBS. The using blocks dispose both handles, and the call is skipped in
                    // the editor.
                    using( AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer") )
                    {
                        using( AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity") )
                        {
                            jo.Call("OpenBBS");
                        }
                    }
                }
            }
            else if( "4399" == ServerInfo.GetInit().CurPlatformName )
            {
                Application.OpenURL("http://bbs.4399.cn/forums-mtag-82310");
            }
            else
            {
                // A one-button notice with no callbacks.
                CueWindow.GetInit().Open("该功能暂未开放！",
                                         E_CueType.OneButton,
                                         null,
                                         null,
                                         "确定",
                                         "取消",
                                         null);
            }
        }
        else
        {
            Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", LanguageHelper.InStance().FindLanguage(50366), SendMessageOptions.DontRequireReceiver);
        }
    }
}
