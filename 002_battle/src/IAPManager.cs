/*
 * Keeps one persistent component that sets up the payment singletons: Awake records it and keeps
 * it across scene loads, Start initializes UnityPay, WXPay and AlipayPay with it, and Update ticks
 * UnityPay every frame.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPManager : MonoBehaviour
{
    private static IAPManager m_Instance;
	private void OnDestroy()
	{
		m_Instance = null;
	}
	private void Awake()
    {
        m_Instance = this;
		DontDestroyOnLoad(gameObject);
	}
	private void Start()
	{
		Singleton<UnityPay>.Instance.Initialize(this);
		Singleton<WXPay>.Instance.Initialize(this);
		Singleton<AlipayPay>.Instance.Initialize(this);
	}
	private void Update()
	{
		Singleton<UnityPay>.Instance.Update();
	}
    /// <summary>
    /// Create the IAP manager object if no instance exists yet
    /// </summary>
    public static void Initialize()
    {
        if (null == m_Instance)
        {
			// Adding the component runs Awake, which sets m_Instance; OnDestroy clears it so a
			// later call can recreate the object.
			new GameObject("IAPManager", typeof(IAPManager));
		}
    }
}
