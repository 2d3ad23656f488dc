/*
 * Static bridge from Unity C# to methods on the running Android activity, covering payment,
 * sharing, login and statistics for scenes, levels, events and payments. Each forwarding method
 * looks up com.unity3d.player.UnityPlayer, reads its static currentActivity field, and calls a
 * Java method by name with the arguments passed through unchanged. It then disposes both JNI
 * wrappers through nested using blocks. In the Unity editor every method skips the Java call, and
 * most wrap the call in try/catch so a Java-side failure becomes a logged warning rather than an
 * exception for the caller. No state is kept between calls, so methods can be called in any order.
 */
using UnityEngine;
using System;

/// <summary>
/// 统计代理器
/// </summary>
public sealed  class  StatAgent : MonoBehaviour
{
	const bool bolXiaoMiSDK=false; 
	const bool bolMMSDK=false; 
	//是否开启SDK统计游戏成果
	const bool bolEnableStat=true; 

	/// <summary>
	/// 获取小米登录状态是否成功
	/// </summary>
	/// <returns>true:成功 false:失败</returns>
	public static bool GetXiaoMiLoginState()
	{
		bool Success=false;
		if(Application.isEditor)
		{

		}
		return Success;
	}
	/// <summary>
	/// 小米登录
	/// </summary>
	/// <param name="strGameObjectName">Game object name.</param>
	public static void XiaoMiLogin(string strGameObjectName)
	{
		if(Application.isEditor)
		{
			
		}
    }

	/// <summary>
	/// 小米支付接入
	/// </summary>
	/// <param name="strProductName">Str product name.</param>
	/// <param name="intProductCount">Int product count.</param>
	/// <param name="strGameObjectName">Str game object name.</param>
	public static void XiaoMiBuyItem(string strProductName, int intProductCount, string strGameObjectName)
	{
		try
		{
			if(Application.isEditor)
			{

			}

        }
		catch(Exception)
		{

		}
	}
	
	/// <summary>
	/// MM支付接入
	/// </summary>
	/// <param name="strProductName">Str product name.</param>
	/// <param name="intProductCount">Int product count.</param>
	/// <param name="strGameObjectName">Str game object name.</param>
	public static void MMBuyItem(string strProductName, int intProductCount, string strGameObjectName)
	{
		// Unlike most methods here, this one has no try/catch, so a missing activity or a missing
		// Order method on the Java side throws straight back to the caller.
		if(Application.isEditor)
		{

		}
		else
		{
			// The using block disposes the class wrapper when the call finishes, releasing its JNI
			// reference instead of leaving it for the garbage collector.
			using(AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				// currentActivity is the Activity hosting the Unity player, and the named Java
				// method must be declared on that activity's class.
				using(AndroidJavaObject cs= unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					// Call picks the Java overload from the C# argument types, here (String, int,
					// String), so a change in the Java signature breaks the lookup at run time,
					// not at compile time.
					cs.Call("Order", strProductName, intProductCount, strGameObjectName);
				}
			}
		}
	}
	
	/// <summary>
	/// 买产品
	/// </summary>
	/// <param name="strProductName">Str product name.</param>
	/// <param name="intProductCount">Int product count.</param>
	/// <param name="strGameObjectName">Str game object name.</param>
	public static void BuyItem(string strProductName, int intProductCount, string strGameObjectName)
	{
		if(Application.isEditor)
		{

		}
    }
	
	/// <summary>
	/// 分享
	/// </summary>
	/// <param name="strTitle">Str title.</param>
	/// <param name="strContent">Str content.</param>
	/// <param name="strLinkUrl">Str link URL.</param>
	/// <param name="strGameObjectName">Object name of the string game.</param>
	public static void OpenShare(string strTitle, string strContent, string strLinkUrl, string strPicPath, string strGameObjectName)
	{
		// Any exception from the JNI lookup or the Java call is caught below and reduced to a
		// warning, so callers get no failure signal.
		try
		{
			if(Application.isEditor)
			{

			}
			else
			{
				using(AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using(AndroidJavaObject cs= unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						// Five strings are passed, so the Java method needs five String parameters
						// in this order: title, content, link, picture path and game object name.
						cs.Call("ShowShareLocalPicture",strTitle, strContent, strLinkUrl, strPicPath, strGameObjectName) ;
						// This line is reached only when Call returned without throwing, so the
						// message confirms the Java method was found and ran.
						Debug.Log("调用分项函数成功。。。。。。。。。。。。。。。。。。。。。。。。。"); 
					}
				}
			}
		}
		catch(Exception e)
		{
			Debug.LogWarning("分享异常:" + e.Message);
		}
    }

	public static void Login_360(string strGameObjectName)
	{
		// The catch block below is empty, so a failed login call leaves no log entry at all,
		// unlike the payment and statistics methods.
		try
		{
			if(Application.isEditor)
			{

			}
			else
			{
				//调用Android Java程序登录
				using(AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using(AndroidJavaObject cs= unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						// The Java Login method receives only the game object name string.
						cs.Call("Login",strGameObjectName) ;
					}
				}
			}
		}
		catch(Exception e)
		{
		  
		}
	}
	/// <summary>
	/// This overload is one of three Pay_360 variants, and each calls the same Java name "Pay" with
	/// a different argument list.
	/// </summary>
	public static void Pay_360(int intMoneyAmount, int _goodsid, int _goodCount,string strGameObjectName)
	{
		try
		{
			if(Application.isEditor)
			{
			}
			else
			{
				//调用Android Java程序支付
				using(AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using(AndroidJavaObject cs= unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						// The null check skips the payment call when no activity is available, and
						// nothing is logged in that case.
						if (cs != null) {
							// The numeric suffix in each log message tells which of the three
							// Pay_360 overloads ran.
							Debug.Log("unity调用支付1");
							// The goods id and count go to Java as strings through concatenation
							// with "", so for example goods id 12 and count 3 arrive as "12" and
							// "3", and the Java method must take (int, String, String, String).
							cs.Call("Pay", intMoneyAmount, _goodsid+"",_goodCount+"",strGameObjectName) ;
						}
					}
				}
			}
		}
		catch(Exception ex)
		{
			Debug.LogWarning("支付异常:"+ex.Message);
		}
	}
	         /// <summary>
         /// 360游戏pic 支付
         /// </summary>
    public static void Pay_360(int intMoneyAmount, int _goodsid, int _goodCount, string itemName, string strGameObjectName)
    {
        try
        {
            if (Application.isEditor)
            {
            }
            else
            {
                //调用Android Java程序支付
                using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject cs = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        if (cs != null)
                        {
                            Debug.Log("unity调用支付2");
                            // This variant adds the item name, so the matching Java Pay must take
                            // (int, String, String, String, String), amount first.
                            cs.Call("Pay", intMoneyAmount, _goodsid + "", _goodCount + "", itemName, strGameObjectName);
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogWarning("支付异常:" + ex.Message);
        }
    }
    public static void Pay_360(int intMoneyAmount,string strGameObjectName)
    {
        try
        {
            if (Application.isEditor)
            {

            }
            else
            {
                //调用Android Java程序支付
                using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject cs = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        if (cs != null)
                        {
                            Debug.Log("unity调用支付3");
                            // Only the amount and the game object name are passed, which selects a
                            // Java Pay(int, String) overload.
                            cs.Call("Pay", intMoneyAmount, strGameObjectName);
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogWarning("支付异常:" + ex.Message);
        }
    }

    public static void EntryScene(string strSceneName)
    {
        try
        {
            if (Application.isEditor)
            {

            }
            else
            {
                //统计进入场景
                using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject cs = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        // The scene name is passed as a single String to the activity's EntryScene
                        // method.
                        cs.Call("EntryScene", strSceneName);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogWarning("进入场景异常:" + ex.Message);
        }
    }
    public static void QuitScene(string strSceneName)
    {
        try
        {
            if (Application.isEditor)
            {

            }
            else
            {
                //统计离开场景
                using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject cs = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        // QuitScene takes the same single String as EntryScene, so each entry and
                        // exit report can be matched by name.
                        cs.Call("QuitScene", strSceneName);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogWarning("退出场景异常:" + ex.Message);
        }
    }

    /// <summary>
    /// This overload sends an id, a name and an int count, and the one-argument overload below
    /// sends only the id to the same Java method name.
    /// </summary>
    public static void onEvent(string strEventID, string strEventName, int intEventNumber)
    {
        try
        {
            if (Application.isEditor)
            {

            }
            else
            {
                //统计事件
                using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject cs = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        // The Java onEvent must accept (String, String, int) for this call to
                        // resolve.
                        cs.Call("onEvent", strEventID, strEventName, intEventNumber);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogWarning("统计事件异常:" + ex.Message);
        }
    }
	
	public static void onEvent(string strEventID)
	{
		try
		{
			if(Application.isEditor)
			{
				
			}
			else
			{
				//统计事件
				using(AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using(AndroidJavaObject cs= unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						// The single-string form needs its own onEvent(String) on the Java side,
						// because Call matches by argument count and types.
						cs.Call("onEvent", strEventID) ;
					}
				}
			}
		}
		catch(Exception ex)
		{
			Debug.LogWarning("统计事件异常:"+ex.Message);
		}
	}

    public static void PayAgent(double money, double coin, int source)
    {
        try
        {
            if (Application.isEditor)
            {

            }
            else
            {
                //统计支付
                using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject cs = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        // The doubles map to Java double and source to int, so the Java method
                        // needs the signature (double, double, int).
                        cs.Call("PayAgent", money, coin, source);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogWarning("支付统计异常:" + ex.Message);
        }
    }

    public static void PayAgent(double money, string item, int number, double price, int source)
    {
        try
        {
            if (Application.isEditor)
            {

            }
            else
            {
                //统计支付
                using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject cs = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        // This overload adds an item name, a quantity and a unit price, giving the
                        // Java signature (double, String, int, double, int).
                        cs.Call("PayAgent", money, item, number, price, source);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogWarning("支付统计异常:" + ex.Message);
        }
    }

    public static void startLevel(string levelName)
    {
        try
        {
            if (Application.isEditor)
            {

            }
            else
            {
                //统计开始关卡
                using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject cs = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        // The level name is sent as a single String, and failLevel and finishLevel
                        // below follow the same pattern under their own Java method names.
                        cs.Call("startLevel", levelName);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogWarning("开始关卡异常:" + ex.Message);
        }
    }
    public static void failLevel(string levelName)
    {
        try
        {
            if (Application.isEditor)
            {

            }
            else
            {
                //统计失败关卡
                using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject cs = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        // A failed-level report uses the same level name string as startLevel.
                        cs.Call("failLevel", levelName);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogWarning("失败关卡异常:" + ex.Message);
        }
    }

    public static void finishLevel(string levelName)
    {
        try
        {
            if (Application.isEditor)
            {

            }
            else
            {
                //统计完成关卡
                using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject cs = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        // The finish report ends the start/fail/finish trio, each sent on its own
                        // with nothing held on the C# side between them.
                        cs.Call("finishLevel", levelName);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogWarning("完成关卡异常:" + ex.Message);
        }
    }
}
