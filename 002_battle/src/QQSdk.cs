/*
 * Wraps QQ login behind an abstract API with two native backends. The Android version calls
 * methods on the current Unity activity through JNI, logging and swallowing any exception. The iOS
 * version calls functions linked into the player. Login and Logout return nothing here.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public abstract class QQSdk
{
    public abstract bool IsQQInstalled();
    public abstract void Login();
    public abstract void Logout();
}

public class QQSdkAndroid : QQSdk
{
    public override bool IsQQInstalled()
    {
        // Stays false if the Java lookup or call throws, so a failure reads as not installed.
        bool bInstalled = false;
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            bInstalled = jo.Call<bool>("_isQQInstalled");
        }
        catch (System.Exception e)
        {
            UnityEngine.Debugger.LogException(e);
        }
        return bInstalled;
    }

    public override void Login()
    {
        try
        {
            // Each call looks up the current activity afresh rather than caching it.
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("_qqLogin");
        }
        catch (System.Exception e)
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
            jo.Call("_qqLogout");
        }
        catch (System.Exception e)
        {
            UnityEngine.Debugger.LogException(e);
        }
    }
}

public class QQSdkiOS : QQSdk
{
    /// <summary>
    /// These names must match functions exported by native code in the iOS build.
    /// </summary>
    [DllImport("__Internal")]
    private static extern bool _isQQInstalled();

    [DllImport("__Internal")]
    private static extern void _qqLogin();

    [DllImport("__Internal")]
    private static extern void _qqLogout();

    public override bool IsQQInstalled()
    {
        return _isQQInstalled();
    }

    public override void Login()
    {
        _qqLogin();
    }

    public override void Logout()
    {
        _qqLogout();
    }
}
