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

    public void SetNickName(string name)
    {
        mNickName = name;
    }
}
