/*
 * Keeps at most one loading indicator alive through a static instance. Begin instantiates the
 * prefab only when none exists. End destroys it and clears the reference.
 */
using UnityEngine;

// 圈圈菊花
public class ActivityIndicator : MonoBehaviour
{
    private static ActivityIndicator m_Instance = null;

    // 开始，在第一个菊花转之前调用，可以多次连续调用也只有一个菊花
    public static void Begin()
    {
        Debugger.Log("开始转菊花ActivityIndicator.Begin");
        if (null == m_Instance)
        {
            UnityEngine.Object prefab = ResourceManager.Load("Prefab/Common", "ActivityIndicator");
            var go = Instantiate(prefab) as GameObject;
            m_Instance = go.GetComponent<ActivityIndicator>();
        }
    }

    // 结束，调用后菊花才结束
    public static void End()
    {
        Debugger.Log("结束转菊花ActivityIndicator.End");
        if (null != m_Instance)
        {
            Destroy(m_Instance.gameObject);
            // Clearing the reference lets the next Begin build a new indicator instead of finding
            // a destroyed one.
            m_Instance = null;
        }
    }
}
