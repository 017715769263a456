/*
 * Marks one formation position as a drop target. When an object that carries a DragFormationCard
 * is dropped here, it takes the FormationCardSlot from that object's hierarchy. If the slot is
 * active and a callback is set, it passes the slot, this target's round id and its position number
 * to the callback.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(RectTransform))]
public class DropFormationCard : MonoBehaviour, IDropHandler {
    public Callback<FormationCardSlot, int, int> DropFormationCardCallback { set { mDropFormationCardCallback = value; }}
    public int RoundId { set { mRoundId = value; }}
    public int PositionNumber { set { mPositionNumber = value; } }

    public void OnDrop(PointerEventData data) {

        FormationCardSlot cardSlot = GetDragFormationCard(data);
        if (null != cardSlot && cardSlot.IsActive
            && null != mDropFormationCardCallback)
        {
            mDropFormationCardCallback(cardSlot, mRoundId, mPositionNumber);
        }
	}

    private FormationCardSlot GetDragFormationCard(PointerEventData data)
    {
        // pointerDrag is the object the drag began on, not the floating copy.
        GameObject dragObj = data.pointerDrag;
        if (null == dragObj)
        {
            return null;
        }
        DragFormationCard dragItem = dragObj.GetComponent<DragFormationCard>();
        if(null == dragItem)
        {
            return null;
        }

        // Passing true also searches inactive objects, so a slot whose object is hidden is still
        // found.
        return dragObj.transform.GetComponentInChildren<FormationCardSlot>(true);
    }

    private Callback<FormationCardSlot, int, int> mDropFormationCardCallback;
    /// <summary>
    /// Round id is 1 unless the setter changes it.
    /// </summary>
    private int mRoundId = 1;
    private int mPositionNumber;
}
