/*
 * Lets a formation card slot be dragged away. When a drag starts on an active slot, it spawns a
 * floating copy from a prefab under the canvas, fills it with the slot's card, and hides the
 * original slot. The copy is stored under the pointer id in the inherited map and moved to the
 * pointer. When the drag ends over no card and no card slot, the drag-end callback is given the
 * slot. Both setters must be called before any drag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragFormationCard : ItemDragger
{
    public Callback<FormationCardSlot> DragEndCallback { set { mDragEndCallback = value; } }
    public FormationCardSlot FormationSlot { set { mFormationSlot = value; } }
    
    protected override void OnDragBegin(PointerEventData eventData)
    {
        // An inactive slot starts no drag: no copy is built and the slot stays visible.
        if (!mFormationSlot.IsActive)
        {
            return;
        }
        GameObject dragingObj = BuildDraggingObj();
        CanvasGroup canvasGroup = dragingObj.AddComponent<CanvasGroup>();
        // Without this the copy would sit under the pointer and catch the raycasts, so drop
        // targets beneath it would never get OnDrop.
        canvasGroup.blocksRaycasts = false;
        FormationDragSlot slot = dragingObj.GetComponent<FormationDragSlot>();
        slot.Refresh(mFormationSlot.CardInfo);

        mFormationSlot.gameObject.SetActive(false);
        
        mPointerId2DraggingObj[eventData.pointerId] = dragingObj;

        SetDraggedPosition(eventData);
    }
    
    protected override void OnDragEnd(PointerEventData eventData)
    {
        // True when the pointer is released over nothing, or over an object that neither carries a
        // DragFormationCard nor has a FormationCardSlot above it.
        if (null == eventData.pointerEnter || (null == eventData.pointerEnter.GetComponent<DragFormationCard>()
                                               && null == eventData.pointerEnter.GetComponentInParent<FormationCardSlot>()))
        {
            mDragEndCallback(mFormationSlot);
        }
    }

    private Callback<FormationCardSlot> mDragEndCallback;
    private FormationCardSlot mFormationSlot;

    private GameObject BuildDraggingObj()
    {
        // The copy is placed last under the canvas so it draws on top of the other UI, with its
        // scale reset to one.
        Object prefab = ResourceManager.Load("Prefab/Common", "FormationDragSlot");
        GameObject obj = Instantiate(prefab) as GameObject;
        Transform trans = obj.transform;
        trans.SetParent(mCanvasRt);
        trans.localScale = Vector3.one;
        trans.SetAsLastSibling();
        return obj;
    }
}
