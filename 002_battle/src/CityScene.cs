/*
 * Keeps the city scene reachable through a static instance. Initialize loads and instantiates the
 * city prefab and attaches this component, whose Awake registers it; OnDestroy clears the instance
 * again.
 */
using UnityEngine;

public class CityScene : MonoBehaviour
{
    private static CityScene mInstance;

    private void Awake()
    {
        mInstance = this;
    }

    private void OnDestroy()
    {
        mInstance = null;
    }

    private void Show(bool value)
    {
        if (base.gameObject.activeSelf == value)
        {
            return;
        }
        base.gameObject.SetActive(value);
    }

    public static void Initialize()
    {
        if (null == mInstance)
        {
            Object original = ResourceManager.Load("Prefab/City/Main", "CityScene");
            GameObject gameObject = Object.Instantiate(original) as GameObject;
            gameObject.AddComponent<CityScene>();
        }
    }

    public static void Destroy()
    {
        if (null != mInstance)
        {
            Object.DestroyImmediate(mInstance.gameObject);
        }
    }

    /// <summary>
    /// Must follow Initialize. Before that, or after Destroy, it only logs an error and changes
    /// nothing.
    /// </summary>
    public static void SetActive(bool value)
    {
        if (null == mInstance)
        {
            Debugger.LogError("CityScene::SetActive:CityScene还未初始化");
        }
        else
        {
            mInstance.Show(value);
        }
    }
}
