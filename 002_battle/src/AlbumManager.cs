using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// Opens the device's photo album for one picture. On iPhone the native picker answers later
/// through OnOpenPhotosAlbum, a message sent to this object by name, with an ImagePickInfo as
/// JSON; every other platform answers at once with success false.
/// </summary>
public class AlbumManager : MonoBehaviour
{
    [DllImport("__Internal")]
    private static extern void _openPhotosAlbum(string gameObjectName, string methodName);

    private static AlbumManager m_Instance;
    private Callback<ImagePickInfo> mOnOpenCall;

    /// <summary>
    /// A second call before the first answers replaces the callback, so only the latest caller
    /// hears the result.
    /// </summary>
    public static void OpenAlbums(Callback<ImagePickInfo> onOpenCall)
    {
        if (null == m_Instance)
        {
            GameObject go = new GameObject("AlbumManager");
            m_Instance = go.AddComponent<AlbumManager>();
        }
        m_Instance.mOnOpenCall = onOpenCall;

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            try
            {
                _openPhotosAlbum(m_Instance.gameObject.name, "OnOpenPhotosAlbum");
                return;
            }
            catch (System.Exception e)
            {
                Debugger.LogException(e);
            }
        }
        m_Instance.SendOpenCall(new ImagePickInfo { success = false });
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void OnDestroy()
    {
        m_Instance = null;
    }

    // 由IOS调用，选取图片后回调
    void OnOpenPhotosAlbum(string json)
    {
        ImagePickInfo pickInfo;
        if (!Utility.TryFromJson(json, out pickInfo))
        {
            pickInfo = new ImagePickInfo { success = false };
        }
        SendOpenCall(pickInfo);
    }

    /// <summary>
    /// The callback is cleared before it runs, so a late second answer reaches nobody.
    /// </summary>
    void SendOpenCall(ImagePickInfo pickInfo)
    {
        Callback<ImagePickInfo> call = mOnOpenCall;
        mOnOpenCall = null;
        if (null != call)
        {
            call(pickInfo);
        }
    }
}
