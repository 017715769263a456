/*
 * Animated fill bar. Callers set Value, which is clamped to 0 to 1. Each frame, Update moves the
 * foreground fill and the optional background fill toward Value by their own step sizes without
 * passing it. Because the speeds differ, the background can trail or lead the foreground.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class ProgressBar : MonoBehaviour
{
    public Image Background;
    public Image Foreground;
    [Range(0, 1)]
    public float ForegroundIncreaceSpeed = 0.015f;
    [Range(0, 1)]
    public float ForegroundDecreaceSpeed = 0.015f;
    [Range(0, 1)]
    public float BackgroundIncreaceSpeed = 0.02f;
    [Range(0, 1)]
    public float BackgroundDecreaceSpeed = 0.01f;

    private float mValue;
    private float mFillAmount;
    /// <summary>
    /// Number of frames Update skips, set by SetForgroundFillAMount.
    /// </summary>
    private int mWaitFrames;

    public float Value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }

    public bool IsStopped
    {
        // True only when the foreground is full. A bar resting at a lower target does not count as
        // stopped.
        get { return Foreground.fillAmount >= 1f;  }
    }

    void Update()
    {
        if (mWaitFrames > 0)
        {
            mWaitFrames--;
            return;
        }

        // Exact comparison works because each step clamps to mValue, so the fill ends exactly on
        // the target. For example, a fill of 0.5 rising to 0.6 at 0.015 per frame reaches 0.59
        // after six frames, then clamps to 0.6 on the seventh.
        if(false == mValue.Equals(Foreground.fillAmount))
        {
            mFillAmount = Foreground.fillAmount;
            if (mFillAmount < mValue)
            {
                mFillAmount += ForegroundIncreaceSpeed;
                if (mFillAmount > mValue)
                {
                    mFillAmount = mValue;
                }
            }
            else
            {
                mFillAmount -= ForegroundDecreaceSpeed;
                if (mFillAmount < mValue)
                {
                    mFillAmount = mValue;
                }
            }
            Foreground.fillAmount = mFillAmount;
        }

        // The background is optional. By default it drops at 0.01 per frame, slower than the
        // foreground's 0.015, so after a loss the old level fades out behind it.
        if (null != Background && false == mValue.Equals(Background.fillAmount))
        {
            mFillAmount = Background.fillAmount;
            if (mFillAmount < mValue)
            {
                mFillAmount += BackgroundIncreaceSpeed;
                if (mFillAmount > mValue)
                {
                    mFillAmount = mValue;
                }
            }
            else
            {
                mFillAmount -= BackgroundDecreaceSpeed;
                if (mFillAmount < mValue)
                {
                    mFillAmount = mValue;
                }
            }
            Background.fillAmount = mFillAmount;
        }
    }

    /// <summary>
    /// Sets the foreground directly and skips one Update, so the new fill is drawn for a frame
    /// before it starts moving back toward Value.
    /// </summary>
    public void SetForgroundFillAMount(float fillAmount)
    {
        fillAmount = Mathf.Clamp01(fillAmount);
        Foreground.fillAmount = fillAmount;
        mWaitFrames = 1;
    }

    /// <summary>
    /// 初始化
    /// 渐变速度为固定值
    /// </summary>
    public void Initialize(float val, float foregroundIncreaceSpeed, float foregroundDecreaceSpeed)
    {
        mValue = Mathf.Clamp01(val);
        ForegroundIncreaceSpeed = foregroundIncreaceSpeed;
        ForegroundDecreaceSpeed = foregroundDecreaceSpeed;
        // Both fills snap to the value, so the bar starts at rest with no animation.
        Foreground.fillAmount = mValue;
        if (null != Background)
        {
            Background.fillAmount = mValue;
        }
    }
}
