/*
 * Gives an awakening icon a press-and-hold tooltip and a plain click. Update shows the tooltip
 * once the left button has been held longer than mDurationThreshold seconds; releasing the button
 * or leaving the slot hides it. A click after a long press is swallowed, so onClick fires only for
 * short taps.
 */
using garravex;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class TooltipAwakenSlot : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    [HideInInspector]
    public UnityEvent onClick = new UnityEvent();

    public Tooltip AwakenTooltip
    {
        set { mAwakenTooltip = value; }
    }
    public int TemplateId
    {
        set { mTemplateId = value; }
    }
    public bool Awakened
    {
        set { mAwakened = value; }
    }

    private Tooltip mAwakenTooltip;
    private int mTemplateId;
    private bool mAwakened;

    private bool mPointerDown;

    /// <summary>
    /// Stays true after release until the next press, so OnPointerClick, which Unity sends after
    /// OnPointerUp, still sees the long press.
    /// </summary>
    private bool mLongPressTriggered;
    private float mTimePressStarted;
    /// <summary>
    /// Hold time in seconds, 0.5 by default.
    /// </summary>
    public float mDurationThreshold = 0.5f;

    void Update()
    {
        // The flag makes the tooltip open once per press rather than on every frame.
        if (mPointerDown && !mLongPressTriggered && (Time.time - mTimePressStarted) > mDurationThreshold)
        {
            mLongPressTriggered = true;
            ShowToolTip();
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (PointerEventData.InputButton.Left != eventData.button)
        {
            return;
        }

        mTimePressStarted = Time.time;
        mPointerDown = true;
        mLongPressTriggered = false;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (PointerEventData.InputButton.Left != eventData.button)
        {
            return;
        }

        mPointerDown = false;
        HideToolTip();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Re-entering the slot during the same held press after a long press brings the tooltip
        // back.
        if (mLongPressTriggered && UITooltip.IsPointerDown())
        {
            ShowToolTip();
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        HideToolTip();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!mLongPressTriggered)
        {
            onClick.Invoke();
        }
    }

    private void ShowToolTip()
    {
        // Template 0 means the slot was never given a card, so nothing shows.
        if (0 != mTemplateId)
        {
            UITooltip.ShowAwakenTip(mTemplateId, mAwakened, mAwakenTooltip);
        }
    }

    private void HideToolTip()
    {
        if (null != mAwakenTooltip)
        {
            mAwakenTooltip.gameObject.SetActive(false);
        }
    }
}
