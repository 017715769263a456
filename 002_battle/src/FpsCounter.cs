/*
 * Counts frames over one-second windows of real time. When the local config enables it, the latest
 * rate is drawn as a colored label at the top centre of the screen. Initialize creates the single
 * persistent instance on demand.
 */
using UnityEngine;

public class FpsCounter : MonoBehaviour
{
    private float m_FpsNextPeriod = 0;
    private int mFpsAccumulator = 0;
    private float m_FpsMeasurePeriod = 1f;
    private int m_Fps = 0;

    static FpsCounter m_Instance;

    private void Awake()
    {
        m_Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    private void OnDestroy()
    {
        m_Instance = null;
    }

    void Start()
    {
        m_FpsNextPeriod = Time.realtimeSinceStartup + m_FpsMeasurePeriod;
    }

    void Update()
    {
        ++mFpsAccumulator;
        // Each window end moves forward one period from the previous end, not from now, so the
        // windows stay aligned; with a 1 s period, 58 counted frames give 58 FPS.
        if (Time.realtimeSinceStartup > m_FpsNextPeriod)
        {
            m_FpsNextPeriod += m_FpsMeasurePeriod;
            m_Fps = (int)(mFpsAccumulator / m_FpsMeasurePeriod);
            mFpsAccumulator = 0;
        }
    }

    void OnGUI()
    {
        if (GameConfig.LocalCfg.ShowFps)
        {
            // Red below 10, yellow below the target frame rate, green otherwise.
            if (m_Fps < 10)
            {
                GUI.color = Color.red;
            }
            else if (m_Fps < Application.targetFrameRate)
            {
                GUI.color = Color.yellow;
            }
            else
            {
                GUI.color = Color.green;
            }

            GUI.Label(new Rect(Screen.width / 2, 0, 100, 50), "FPS:" + m_Fps);
        }
    }

    public static void Initialize()
    {
        // Awake on the new object sets the instance, so repeated calls create only one counter.
        if (null == m_Instance)
        {
            new GameObject("FpsCounter", typeof(FpsCounter));
        }
    }
}
