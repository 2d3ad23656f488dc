using UnityEngine;

/// <summary>
/// The game's shared state and the notices every window uses.
/// </summary>
public class GameData
{
    //服务器返回的错误提示,文字在语言表10000+错误码
    public static void ShowNotice(int result)
    {
        string text = Singleton<LanguageHelper>.InStance().FindLanguage(10000 + result);
        if (text == string.Empty)
            text = "操作失败(" + result + ")";
        Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", text, SendMessageOptions.DontRequireReceiver);
    }
}
