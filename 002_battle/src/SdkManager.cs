/*
 * Routes third-party account login and logout (Facebook, QQ, WeChat) from game code to native
 * mobile SDK wrappers and returns the outcome through one pending callback. Static entry points
 * forward to a single instance that Awake registers; StartLogin records the login type and
 * callback, then asks the platform wrapper to log in. The result comes back either from native
 * code calling OnLogin with JSON or from game code calling LoginResult, and both go through
 * LoginCallback. Update cancels a login that stays unanswered too long after the app resumes.
 * WXSdk defines the WeChat wrapper, with an Android version calling Java methods on the current
 * activity and an iOS version calling linked native functions.
 */
using UnityEngine;
using System;
using Debugger = UnityEngine.Debugger;

public class SdkManager : MonoBehaviour
{
	/// <summary>
	/// The wrappers stay null except on Android and iPhone, so there login fails at once with
	/// login_failed and the install checks return false.
	/// </summary>
	FBSdk           mFBSdk;
	QQSdk           mQQSdk;
	WXSdk           mWXSdk;

    LoginType       mLoginType;
    bool            mIsLogining;
    /// <summary>
    /// Holds the callback for the login in progress; LoginCallback takes and clears it, so each
    /// login result reaches it at most once.
    /// </summary>
    Callback<LoginType, SdkLoginInfo> mOnLoginCall;

    int             mSdkLoginOutimeWaitms;
    /// <summary>
    /// Zero means no timeout is armed; it is set only when the app resumes while a login is in
    /// progress.
    /// </summary>
    int             mApplicationActiveTicks;    // 游戏暂停时间戳

    void Update()
    {
        // 登录后，到拉到登录数据，APP总是处于 ApplicationActive
        if (0 != mApplicationActiveTicks && Utility.IsTimeUp(Environment.TickCount, mApplicationActiveTicks, mSdkLoginOutimeWaitms))
        {
            // Cleared before the callback so one resume can trigger at most one cancellation.
            mApplicationActiveTicks = 0;
            if (mIsLogining)
            {
                Debugger.LogWarning("SdkManager::Update，Sdk登录超时！已取消登录");
                LoginCallback(new SdkLoginInfo { error_code = SdkLoginErrorCode.login_canceled });
            }
        }
    }

    // 弹出登录面板后Unity游戏被暂停
    // 在账号授权时是否弹出授权面板后游戏被暂停
    void OnApplicationPause(bool pause)
    {
        Debugger.Log("游戏暂停：" + pause);
        // Pausing, or resuming with no login in progress, disarms the timeout; resuming during a
        // login starts the wait from now.
        mApplicationActiveTicks = pause || !mIsLogining ? 0 : Environment.TickCount;
    }

    void OnDestroy()
    {
        // With the instance cleared, every static entry point does nothing.
        m_Instance = null;
    }

    // Use this for initialization
    void Awake()
    {
        m_Instance = this;
        // Kept across scene loads so native callbacks still reach this object.
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        // The wait is at least 3000 ms: a configured 1500 gives 3000, while 5000 stays 5000.
        mSdkLoginOutimeWaitms = Mathf.Max(3000, GameConfig.NetworkCfg.SdkResponseDurationms);
        mLoginType = LoginType.nil;
        mIsLogining = false;
        mOnLoginCall = null;

        // On other platforms the wrappers keep their previous values, which are null on the first
        // start.
        if (Application.isMobilePlatform)
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    {
                        mQQSdk = new QQSdkAndroid();
                        mWXSdk = new WXSdkAndroid();
                        mFBSdk = new FBSdkAndroid();
                    }
                    break;
                case RuntimePlatform.IPhonePlayer:
                    {
                        mQQSdk = new QQSdkiOS();
                        mWXSdk = new WXSdkiOS();
                        mFBSdk = new FBSdkiOS();
                    }
                    break;
            }
        }
    }

    // 供安卓调用，用于测试
    void OnDebug(string info)
    {
        Debugger.Log("SdkManager::OnDebug:info:" + info);
    }

    // 由安卓/IOS调用，QQ&WX登录后回调
    void OnLogin(string json)
    {
        Debugger.Log("SdkManager::OnLogin:json length:" + (string.IsNullOrEmpty(json) ? 0 : json.Length));

        SdkLoginInfo result;
        // LoginCallback runs whether or not parsing succeeds, so the pending login is finished
        // either way.
        if (!Utility.TryFromJson(json, out result))
        {
            Debugger.LogError("SdkManager::OnLogin，TryReadJson失败");
        }
        else
        {
            Debugger.Log("SdkManager::OnLogin:access_token length:" + (string.IsNullOrEmpty(result.access_token) ? 0 : result.access_token.Length));
        }
        LoginCallback(result);
    }

    void LoginCallback(SdkLoginInfo loginInfo)
    {
        mIsLogining = false;

        // The callback is copied and cleared before it is invoked, so a callback that starts a new
        // login keeps its new pending callback.
        Callback<LoginType, SdkLoginInfo> loginCall = mOnLoginCall;
        mOnLoginCall = null;

        if (null == loginCall)
        {
            Debugger.LogWarning("SdkManager::loginCall，登录回调为null");
        }
        else
        {
            loginCall(mLoginType, loginInfo);
        }
    }

	bool isQQInstalled()
	{
		return (mQQSdk != null ? mQQSdk.IsQQInstalled() : false);
	}

	bool isWXInstalled()
	{
		return (mWXSdk != null ? mWXSdk.IsWXInstalled() : false);
	}

    // 用户登录(重新拉取access_token)
    void StartLogin(LoginType loginType, Callback<LoginType, SdkLoginInfo> sdkLoginCall)
    {
        // A new login replaces any pending callback without invoking it.
        mLoginType = loginType;
        mIsLogining = true;
        mOnLoginCall = sdkLoginCall;

        switch (loginType)
        {
            case LoginType.fb:
                {
                    if (null == mFBSdk)
                    {
                        // With no wrapper, the callback runs synchronously, before Login returns.
                        LoginCallback(new SdkLoginInfo { error = "fbsdk not initialize.", error_code = SdkLoginErrorCode.login_failed });
                    }
                    else
                    {
                        mFBSdk.Login();
                    }
                }
                break;
            case LoginType.qq:
                {
                    if (null == mQQSdk)
                    {
                        LoginCallback(new SdkLoginInfo { error = "qqsdk not initialize.", error_code = SdkLoginErrorCode.login_failed });
                    }
                    else
                    {
                        mQQSdk.Login();
                    }
                }
                break;
            case LoginType.wx:
                {
                    if (null == mWXSdk)
                    {
                        LoginCallback(new SdkLoginInfo { error = "wxsdk not initialize.", error_code = SdkLoginErrorCode.login_failed });
                    }
                    else
                    {
                        mWXSdk.Login();
                    }
                }
                break;
            default:
                Debugger.LogError("SdkManager::login，遗漏处理。LoginType." + loginType);
                break;
        }
    }
    
    // 登出
    void StartLogout(LoginType loginType)
    {
        // Logging out drops any pending login callback without calling it.
        mLoginType = LoginType.nil;
        mIsLogining = false;
        mOnLoginCall = null;
        switch (loginType)
        {
            case LoginType.fb:
                {
                    if (null != mFBSdk)
                    {
                        mFBSdk.Logout();
                    }
                }
                break;
            case LoginType.qq:
                {
                    if (null != mQQSdk)
                    {
                        mQQSdk.Logout();
                    }
                }
                break;
            case LoginType.wx:
                {
                    if (null != mWXSdk)
                    {
                        mWXSdk.Logout();
                    }
                }
                break;
            default:
                Debugger.LogError("SdkManager::logout，遗漏处理。LoginType." + loginType);
                break;
        }
    }

    /// <summary>
    /// Set in Awake and cleared in OnDestroy.
    /// </summary>
    static SdkManager m_Instance;
    // 为安卓登顶，在使用该类时，必须创建该类的实例,默认情况下类名必须为SdkManager
    public static void Initialize()
    {
        if (null == m_Instance)
        {
            // Adding the component runs Awake, which sets m_Instance.
            new GameObject("SdkManager", typeof(SdkManager));
        }
        else
        {
            // SdkManager重新初始化，重新获取一下当前游戏活动的Activity，貌似在使用SMS短信后会使用current.getActivity报空指针异常
            m_Instance.Start();
        }
    }
    
	/// <summary>
	/// 检测用户有没有安装qq
	/// </summary>
	/// <returns>的状态</returns>
	public static bool IsQQInstalled()
	{
		return null != m_Instance ? m_Instance.isQQInstalled() : false;
	}

	/// <summary>
	/// 检测用户有没有安装微信
	/// </summary>
	/// <returns>的状态</returns>
	public static bool IsWXInstalled()
	{
		return null != m_Instance ? m_Instance.isWXInstalled() : false;
	}

    // 使用当前平台登录接口（重新拉取access_token)
    public static void Login(LoginType loginType, Callback<LoginType, SdkLoginInfo> loginCall)
    {
        if (null != m_Instance)
        {
            // With no instance, the callback is never called.
            m_Instance.StartLogin(loginType, loginCall);
        }
    }

    // 使用当前平台登出接口（清空当前缓存的access_token)
    public static void Logout(LoginType loginType)
    {
        if (null != m_Instance)
        {
            m_Instance.StartLogout(loginType);
        }
    }
    
    // 供功能内预热处理逻辑使用
    public static void LoginResult(SdkLoginInfo loginInfo)
    {
        if (null != m_Instance)
        {
            // Lets game code finish the pending login with its own result through the same path as
            // the native reply.
            m_Instance.LoginCallback(loginInfo);
        }
    }
}

/// <summary>
/// WeChat operations each platform must provide; Login only starts the flow, and the result is
/// expected through SdkManager.OnLogin.
/// </summary>
public abstract class WXSdk
{
    public abstract bool IsWXInstalled();

    public abstract void Login();

    public abstract void Logout();
}

public class WXSdkAndroid : WXSdk
{
    public override bool IsWXInstalled()
    {
        bool result = false;
        try
        {
			// Each call looks up the current Unity activity again and calls the Java method on it;
			// any exception is logged and the method returns false.
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
			result = jo.Call<bool>("_isWXInstalled");
		}
        catch( Exception e )
        {
            UnityEngine.Debugger.LogException(e);
        }
        return result;
    }

    public override void Login()
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
            // Exceptions are logged, not rethrown, so a failed call leaves the login pending until
            // the resume timeout or another result.
            jo.Call("_wxLogin");
        }
        catch (Exception e)
        {
            UnityEngine.Debugger.LogException(e);
        }
    }

    public override void Logout()
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
            jo.Call("_wxLogout");
        }
        catch (Exception e)
        {
            UnityEngine.Debugger.LogException(e);
        }
    }
}

public class WXSdkiOS : WXSdk
{
    /// <summary>
    /// "__Internal" binds these externs to functions linked into the iOS app binary.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern bool _isWXInstalled();

    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern void _wxLogin();

    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern void _wxLogout();

    public override bool IsWXInstalled()
    {
        return _isWXInstalled();
    }

    public override void Login()
    {
        _wxLogin();
    }

    public override void Logout()
    {
        _wxLogout();
    }
}
