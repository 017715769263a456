/*
 * Turns pointer presses into either a long press or a click. Holding the left button longer than
 * half a second fires onLongPress once, and the click that follows is then swallowed. A shorter
 * press lets onClick fire. Releasing the button, leaving the element or disabling it stops the
 * hold timer.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class LongPressHandler : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler, IPointerClickHandler
{
    bool mPointerDown = false;
    bool mLongPressTriggered = false;

    float mTimePressStarted;

    UnityEvent mLongPress = new UnityEvent();
    public UnityEvent onLongPress
    {
        get { return mLongPress; }
    }

    UnityEvent mClick = new UnityEvent();
    public UnityEvent onClick
    {
        get { return mClick; }
    }

    float mDurationThreshold = 0.5f;

    void Update()
    {
        if (mPointerDown && !mLongPressTriggered)
        {
            if (Time.time - mTimePressStarted > mDurationThreshold)
            {
                mLongPressTriggered = true;
                // If the object also has an ItemDragger, the hold is still marked as triggered,
                // which suppresses the click, but no long-press event is raised.
                if (null == GetComponent<ItemDragger>())
                {
                    mLongPress.Invoke();
                }
            }
        }
    }

    private void OnDisable()
    {
        mPointerDown = false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (eventData.button != PointerEventData.InputButton.Left)
        {
            return;
        }

        mTimePressStarted = Time.time;
        mPointerDown = true;
        // Reset on every press so that each new press can trigger again.
        mLongPressTriggered = false;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (eventData.button != PointerEventData.InputButton.Left)
        {
            return;
        }

        mPointerDown = false;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Leaving the element stops the timer, but a long press that has already triggered stays
        // triggered.
        mPointerDown = false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!mLongPressTriggered)
        {
            onClick.Invoke();
        }
    }
}
