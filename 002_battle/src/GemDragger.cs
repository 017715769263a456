/*
 * Reports a left-button drag from one GemSlot onto another through DragCallback, passing the
 * positions of the start slot and the hovered slot. OnBeginDrag records the slot under the press.
 * OnDrag calls the callback whenever the pointer is over a different slot, so crossing several
 * slots can call it several times with the same start.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GemDragger : MonoBehaviour, IBeginDragHandler, IDragHandler
{
    private GemSlot mBeginGem;
    private GemSlot mEnterGem;

    private Callback<int, int> mDragCallback;
    public Callback<int, int> DragCallback
    {
        set { mDragCallback = value; }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (eventData.button != PointerEventData.InputButton.Left)
            return;

        mBeginGem = eventData.pointerPress.GetComponentInParent<GemSlot>();
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (eventData.button != PointerEventData.InputButton.Left)
            return;

        // Skips while there is no callback, no start slot, nothing hovered, or the pointer is
        // still on the start slot's own object.
        if (null == mDragCallback || null == mBeginGem || null == eventData.pointerEnter || mBeginGem.gameObject.Equals(eventData.pointerEnter.gameObject))
            return;

        mEnterGem = eventData.pointerEnter.GetComponentInParent<GemSlot>();
        // A hovered child of the start slot resolves to the same GemSlot and is skipped here.
        if (null == mEnterGem || mEnterGem == mBeginGem)
            return;

        mDragCallback(mBeginGem.Position, mEnterGem.Position);
    }

}
