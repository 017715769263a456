/*
 * Base for UI elements that show a dragged object for each pointer. Entries in the pointer map
 * come from subclasses, because the base never adds one. On each drag event the base moves that
 * pointer's object to the pointer. At drag end it destroys the object, then calls OnDragEnd. The
 * parent canvas found in Start is the plane the pointer is projected onto. Without a canvas,
 * OnDragBegin is never called.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(RectTransform))]
public abstract class ItemDragger : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Keyed by pointer id so several touches can drag at once; an entry set to null means that
    /// pointer's drag has ended.
    /// </summary>
    protected Dictionary<int, GameObject> mPointerId2DraggingObj = new Dictionary<int, GameObject>();

    protected RectTransform mCanvasRt;
    protected Vector3 mWorldPoint;

    private void Start()
    {
        Canvas canvas = gameObject.GetComponentInParent<Canvas>();
        if (null != canvas)
        {
            mCanvasRt = canvas.transform as RectTransform;
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // With no canvas the drag start is ignored, but OnEndDrag still calls OnDragEnd.
        if (null == mCanvasRt)
        {
            return;
        }

        OnDragBegin(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (mPointerId2DraggingObj.ContainsKey(eventData.pointerId) &&
            null != mPointerId2DraggingObj[eventData.pointerId])
        {
            SetDraggedPosition(eventData);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (mPointerId2DraggingObj.ContainsKey(eventData.pointerId) &&
            null != mPointerId2DraggingObj[eventData.pointerId])
        {
            Destroy(mPointerId2DraggingObj[eventData.pointerId]);
            // The key is kept with a null value, so later drag events for this pointer do nothing.
            mPointerId2DraggingObj[eventData.pointerId] = null;
        }

        OnDragEnd(eventData);
    }

    /// <summary>
    /// Projects the screen point onto the canvas plane using the press camera; if the point cannot
    /// be mapped, the object stays where it was.
    /// </summary>
    protected void SetDraggedPosition(PointerEventData eventData)
    {
        if (mPointerId2DraggingObj.ContainsKey(eventData.pointerId) &&
            null != mPointerId2DraggingObj[eventData.pointerId] &&
            RectTransformUtility.ScreenPointToWorldPointInRectangle(mCanvasRt,
            eventData.position,
            eventData.pressEventCamera,
            out mWorldPoint))
        {
            mPointerId2DraggingObj[eventData.pointerId].transform.position = mWorldPoint;
        }
    }

    protected abstract void OnDragBegin(PointerEventData eventData);

    protected abstract void OnDragEnd(PointerEventData eventData);
}
