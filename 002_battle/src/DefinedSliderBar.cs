/*
 * Draws a horizontal bar by setting Foreground's width to Value times Background's width.
 * Initialize must run first, because it records the full width and sets the starting width. After
 * that, FixedUpdate grows the bar toward a new Value in steps, while a smaller Value is applied at
 * once. Normalized empties the bar immediately.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class DefinedSliderBar : MonoBehaviour
{
    public RectTransform Background;
    public RectTransform Foreground;

    /// <summary>
    /// Fraction of the full width added on each FixedUpdate while the bar grows. At 0.015 a bar
    /// takes about 67 steps to go from empty to full.
    /// </summary>
    [Range(0.0f, 1.0f)]
    public float ForegroundIncreaceSpeed = 0.015f;

    private float mMaxLength;
    private float mValue;
    public float Value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }

    private float mFillAmount;
    private Vector2 mSizeDelta;

    private void FixedUpdate()
    {
        // The current fill is read back from the Foreground's actual width, so changes made to
        // that width elsewhere are also moved toward mValue.
        if (mValue.Equals(Foreground.sizeDelta.x / mMaxLength) == false)
        {
            mFillAmount = Foreground.sizeDelta.x / mMaxLength;
            if (mFillAmount < mValue)
            {
                // Growth is capped at the target, so the bar never overshoots it; when the bar is
                // above the target, the else branch snaps it down in one step.
                mFillAmount += ForegroundIncreaceSpeed;
                if (mFillAmount > mValue)
                    mFillAmount = mValue;
            }
            else
            {
                mFillAmount = mValue;
            }

            mSizeDelta.y = Foreground.sizeDelta.y;
            mSizeDelta.x = mMaxLength * mFillAmount;
            Foreground.sizeDelta = mSizeDelta;
        }
    }

    public void Normalized()
    {
        mValue = 0.0f;

        mSizeDelta.y = Foreground.sizeDelta.y;
        mSizeDelta.x = 0.0f;
        Foreground.sizeDelta = mSizeDelta;
    }

    public void Initialize(float val, float increaseSpeed)
    {
        mMaxLength = Background.rect.width;
        mValue = Mathf.Clamp01(val);
        ForegroundIncreaceSpeed = increaseSpeed;

        mSizeDelta.y = Foreground.sizeDelta.y;
        mSizeDelta.x = mMaxLength * mValue;
        Foreground.sizeDelta = mSizeDelta;
    }
}
