/*
 * Resizes this RectTransform to cover its parent canvas while keeping the aspect ratio it had at
 * Awake. It recomputes on Start and again whenever Update sees the screen size change.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public class ResolutionAdaption : MonoBehaviour
{
    /// <summary>
    /// 目标分辨率
    /// </summary>
    public Vector2 ReferenceRusulotion = new Vector2(1280, 720);

    private RectTransform mCanvasRect;
    private RectTransform mRectTrans;
    /// <summary>
    /// 图片realsize
    /// </summary>
    private Vector2 mSize;
    private int mCurrentScreenWidth;
    private int mCurrentScreenHeight;

    void Awake()
    {
        mCanvasRect = transform.parent.GetComponent<RectTransform>();
        mRectTrans = GetComponent<RectTransform>();
        // The starting size is kept as the fixed aspect source, so repeated resizes never
        // compound.
        mSize = mRectTrans.sizeDelta;
    }

    void Start()
    {
        ResulotionScale();
    }

    void Update()
    {
        if (mCurrentScreenWidth != Screen.width || mCurrentScreenHeight != Screen.height)
        {
            ResulotionScale();
        }
    }

    void ResulotionScale()
    {
        Debug.Log("分辨率：" + Screen.width + "x" + Screen.height);
        mCurrentScreenWidth = Screen.width;
        mCurrentScreenHeight = Screen.height;
        float w = mCanvasRect.sizeDelta.x / ReferenceRusulotion.x;
        float h = mCanvasRect.sizeDelta.y / ReferenceRusulotion.y;
        // The larger ratio decides which axis is fitted: with reference 1280x720 and canvas
        // 1600x720 the ratios are 1.25 and 1, so width becomes 1600 and a 1280x720 image gets
        // height 900.
        if (w > h)
        {
            mRectTrans.sizeDelta = new Vector2(mCanvasRect.sizeDelta.x, mSize.y * mCanvasRect.sizeDelta.x / mSize.x);
        }
        else
        {
            mRectTrans.sizeDelta = new Vector2(mSize.x * mCanvasRect.sizeDelta.y / mSize.y, mCanvasRect.sizeDelta.y);
        }
    }
}
