/*
 * Keeps one persistent Unity component that picks a platform Device in Start and answers static
 * queries through it. Initialize creates the hosting GameObject when none exists, and otherwise
 * reruns Start to rebuild the backend. The static getters return null until Awake has set the
 * instance. When there is no platform backend, they fall back to Unity's identifier or a fixed
 * country code.
 */
using UnityEngine;

public class DeviceManager : MonoBehaviour
{
    #region Public Methods
    //getter
    public static string GetUDID( string udidAccessGroup )
    {
        // Null before Awake runs or after OnDestroy, so callers must handle a null result.
        if ( null == m_Instance )
            return null;

        return m_Instance.getUDID( udidAccessGroup );
    }

    public static string GetCountryCode()
    {
        if ( null == m_Instance )
            return null;

        return m_Instance.getLocaleCountryCode();
    }
    #endregion

    #region BaseBehaviour Functions
    void OnDestroy()
    {
        m_Instance = null;
    }

    void Awake()
    {
        m_Instance = this;
        DontDestroyOnLoad( gameObject );
    }

    void Start()
    {
        // Only Android and iPhone get a backend; elsewhere mDevice stays null and the private
        // getters use their fallbacks.
        if ( Application.isMobilePlatform ) {
            switch ( Application.platform ) {
                case RuntimePlatform.Android:
                    mDevice = new DeviceAndroid();
                    break;

                case RuntimePlatform.IPhonePlayer:
                    mDevice = new DeviceiOS();
                    break;
            }
        }
    }
    #endregion

    #region Member Functions
    private string getUDID(string udidAccessGroup )
    {
        if ( mDevice == null )
            return SystemInfo.deviceUniqueIdentifier;
        
        return mDevice.GetUDID( udidAccessGroup );
    }

    private string getLocaleCountryCode()
    {
        if ( mDevice == null )
            return "CN";

        return mDevice.GetLocaleCountryCode();
    }
    #endregion

    #region Instance Methods
    public static void Initialize()
    {
        if ( null == m_Instance ) {
            GameObject gameObject = new GameObject( "DeviceManager" );
            gameObject.AddComponent<DeviceManager>();
        }
        else
            m_Instance.Start();
    }
    #endregion

    private Device mDevice;
    private static DeviceManager m_Instance;
}
