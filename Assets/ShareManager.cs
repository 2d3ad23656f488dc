/*
 * Bridges the game to the device's platform SDK through StatAgent, passing its own GameObject's
 * name so the device can send results back as messages to OnLogin and OnPay. The instance is made
 * lazily on a new GameObject, and the login callback is stored so a later re-login reuses it.
 */
using System;
using UnityEngine;

/// <summary>
/// The platform's sign-in and sharing, through StatAgent to the device; the device answers by message.
/// </summary>
public class ShareManager : MonoBehaviour
{
    private static ShareManager pInit = null;
    public string mAccount = string.Empty;
    public string mNickName = string.Empty;
    private Action<string> m_LoginEvent;

    public static ShareManager GetInit()
    {
        if (pInit == null)
        {
            GameObject go = new GameObject("ShareManager");
            pInit = go.AddComponent<ShareManager>();
        }
        return pInit;
    }

    public void LoginPlatform(Action<string> loginEvent)
    {
        m_LoginEvent = loginEvent;
        StatAgent.Login_360(gameObject.name);
    }

    //平台登录回调
    void OnLogin(string account)
    {
        mAccount = account;
        if (m_LoginEvent != null)
            m_LoginEvent(account);
    }

    //注销平台登录态,bLoginAgain 时随即重新登录
    public void LogOutPlatform(bool bLoginAgain)
    {
        mAccount = string.Empty;
        mNickName = string.Empty;
        // Re-login reuses the callback from the last LoginPlatform call, after the account and
        // nickname have been cleared.
        if (bLoginAgain)
            LoginPlatform(m_LoginEvent);
    }

    public void SetNickName(string name)
    {
        mNickName = name;
    }

    //分享到平台:标题、内容、链接;bLocalPicture 时附上本地截图
    public void Share(string strTitle, string strContent, bool bLocalPicture, string strLinkUrl)
    {
        string strPicPath = bLocalPicture ? Application.persistentDataPath + "/share.png" : string.Empty;
        StatAgent.OpenShare(strTitle, strContent, strLinkUrl, strPicPath, gameObject.name);
    }

    //平台支付:设备以 OnPay 回复结果
    public void Pay_360(int price, int goodsId, int count)
    {
        StatAgent.Pay_360(price, goodsId, count, gameObject.name);
    }

    //平台支付回调:没有付款时提示
    void OnPay(string result)
    {
        // Any result other than the exact string success opens the confirm window, and on success
        // nothing happens here.
        if (result != "success")
        {
            Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", "支付未完成", SendMessageOptions.DontRequireReceiver);
        }
    }
}
