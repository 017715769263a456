using UnityEngine;

/// <summary>
/// Android back end for DeviceManager. Both values come from Java methods on the current Unity
/// activity, as the SDK glue does; a JNI failure is logged and answers null.
/// </summary>
public class DeviceAndroid : Device
{
    /// <summary>
    /// The access group only matters to the iOS keychain; it is passed on unchanged.
    /// </summary>
    public override string GetUDID(string udidAccessGroup)
    {
        string udid = null;
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            udid = jo.Call<string>("_getUDID", udidAccessGroup);
        }
        catch (System.Exception e)
        {
            UnityEngine.Debugger.LogException(e);
        }
        return udid;
    }

    public override string GetLocaleCountryCode()
    {
        string countryCode = null;
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            countryCode = jo.Call<string>("_getLocaleCountryCode");
        }
        catch (System.Exception e)
        {
            UnityEngine.Debugger.LogException(e);
        }
        return countryCode;
    }
}
