/*
 * Turns a finished drag into an up or down swipe by comparing the pointer's Y at drag end with its
 * Y at drag start. The result goes to a callback that PanelTower sets.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TowerDragger : MonoBehaviour,
    IBeginDragHandler, IDragHandler, IEndDragHandler
{
    // 上下滑动回调
    private Callback<Direction> mDragCallback = null;

    private Vector2 mLastPoint;

    public Callback<Direction> DragCallback
    {
        set
        {
            mDragCallback = value;
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        mLastPoint = eventData.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (null == mDragCallback)
        {
            return;
        }
        // Ending higher gives top; equal or lower Y, including a drag with no vertical movement,
        // gives down.
        mDragCallback(eventData.position.y > mLastPoint.y ? Direction.top : Direction.down);
    }

    public enum Direction
    {
        top,
        down
    }
}
