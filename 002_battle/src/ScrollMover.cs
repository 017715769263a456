/*
 * Eases a RectTransform's anchored position along one axis toward a target with Mathf.SmoothDamp.
 * Start records the target and resets velocity. FrameProcess must then run every frame to move the
 * content until it snaps within range and marks itself completed. Stop ends the motion where it
 * is, and the other axis is never changed.
 */
using UnityEngine;

/// <summary>
/// 滚动控制，会让内容按照设置的时间滚动到预定的位置
/// </summary>
public class ScrollMover
{
    private RectTransform mContent; // 被控制的内容
    private Vector2 mEndPosition; // 目标位置
    /// <summary>
    /// Starts true so FrameProcess does nothing until Start is called.
    /// </summary>
    private bool mIsCompleted = true; // 是否已完成
    private float mElasticity; // 时间系数
    private bool mIsVertical; // 是否垂直滚动条
    private Vector2 mVelocity; // 移动速度
    private Vector2 mPrevPosition; // 上一帧的位置
    private Vector3 mNewVelocity;
    private float mOffset; // 距离目标位置的偏移

    public ScrollMover(RectTransform content, float elasticity, bool isVertical = true)
    {
        mContent = content;
        mElasticity = elasticity;
        mIsVertical = isVertical;
    }

    /// <summary>
    /// 滚动是否已经完成
    /// </summary>
    public bool IsCompleted
    {
        get { return mIsCompleted; }
    }

    // 控制内容的移动
    private void SetContentAnchoredPosition(Vector2 position)
    {
        if (mIsVertical)
        {
            // Copies the off-axis coordinate from the content so only the scroll axis moves.
            position.x = mContent.anchoredPosition.x;
        }
        else
        {
            position.y = mContent.anchoredPosition.y;
        }
        // 设置位置
        if (position != mContent.anchoredPosition)
        {
            mContent.anchoredPosition = position;
        }
    }

    // 停止滚动
    public void Stop()
    {
        mIsCompleted = true;
    }

    // 开始滚动
    public void Start(Vector2 endPosition)
    {
        mIsCompleted = false;
        mVelocity.x = mVelocity.y = 0;
        mPrevPosition = mContent.anchoredPosition;
        mEndPosition = endPosition;
    }

    /// <summary>
    /// 每帧进行处理，在update函数里面调用
    /// </summary>
    public void FrameProcess()
    {
        if (mIsCompleted)
        {
            return;
        }
        mOffset = mIsVertical ? mEndPosition.y - mContent.anchoredPosition.y : mEndPosition.x - mContent.anchoredPosition.x;
        // 目标距离很近则认为已经完成
        if ((int)Mathf.Abs(mOffset) <= 1)
        {
            mIsCompleted = true;
            SetContentAnchoredPosition(mEndPosition);
            return;
        }

        // Unscaled time keeps scrolling moving when Time.timeScale is 0.
        float deltaTime = Time.unscaledDeltaTime;
        Vector2 position = mContent.anchoredPosition;
        if (mIsVertical)
        {
            float velocityY = mVelocity.y;
            // The target equals the end coordinate on this axis, and mElasticity is the smooth
            // time.
            position.y = Mathf.SmoothDamp(mContent.anchoredPosition.y, mContent.anchoredPosition.y + mOffset, ref velocityY,
                mElasticity, Mathf.Infinity, deltaTime);
            mVelocity.y = velocityY;
        }
        else
        {
            float velocityX = mVelocity.x;
            position.x = Mathf.SmoothDamp(mContent.anchoredPosition.x, mContent.anchoredPosition.x + mOffset, ref velocityX,
                mElasticity, Mathf.Infinity, deltaTime);
            mVelocity.x = velocityX;
        }
        SetContentAnchoredPosition(position);

        // 设置速度
        mNewVelocity = (mContent.anchoredPosition - mPrevPosition) / deltaTime;
        mVelocity = Vector3.Lerp(mVelocity, mNewVelocity, deltaTime * 10);
        if (mContent.anchoredPosition != mPrevPosition)
        {
            mPrevPosition = mContent.anchoredPosition;
        }
    }
}
