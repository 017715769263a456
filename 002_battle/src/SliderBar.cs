/*
 * Slider version of an animated bar. Update moves the slider value toward the clamped Value each
 * frame, rising by ForegroundIncreaceSpeed and falling by ForegroundDecreaceSpeed, and never
 * passes the target.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Slider))]
public class SliderBar : MonoBehaviour
{
    public Slider Foreground;
    [Range(0, 1)]
    public float ForegroundIncreaceSpeed = 0.015f;
    [Range(0, 1)]
    public float ForegroundDecreaceSpeed;

    private float mValue;
    private float mFillAmount;

    public float Value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }

    void Update()
    {
        if (false == mValue.Equals(Foreground.value))
        {
            mFillAmount = Foreground.value;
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
                // With a decrease speed of zero, a drop from 0.8 to 0.3 is shown at once. With a
                // speed of 0.1, it takes five frames.
                if(ForegroundDecreaceSpeed.Equals(0f))
                {
                    mFillAmount = mValue;
                }
                else
                {
                    mFillAmount -= ForegroundDecreaceSpeed;
                    if (mFillAmount < mValue)
                    {
                        mFillAmount = mValue;
                    }
                }
            }
            Foreground.value = mFillAmount;
        }
    }

    /// <summary>
    /// 初始化
    /// 渐变速度为固定值
    /// </summary>
    public void Initialize(float val, float increaseSpeed, float decreaseSpeed)
    {
        mValue = Mathf.Clamp01(val);
        ForegroundIncreaceSpeed = increaseSpeed;
        ForegroundDecreaceSpeed = decreaseSpeed;
        // The slider snaps to the starting value, so nothing animates until Value changes.
        Foreground.value = mValue;
    }
}
