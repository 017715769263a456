/*
 * Puts a guide arrow on an engraved rune slot while the step's type matches and guide_rune_slot
 * equals the slot id, and removes it otherwise.
 */
using UnityEngine;

public class NewbieIndicatorPointRuneEngraveSlot : NewbieIndicatorPoint
{
    public EngravedRuneSlot EngravedSlot;

    protected override void OnIndicatorEnable()
    {
    }
    protected override void OnUpdate()
    {
        if(null == Singleton<NewbieGuideData>.Instance.StepData
            || Singleton<NewbieGuideData>.Instance.StepData.guide_type != mGuideType 
            || Singleton<NewbieGuideData>.Instance.StepData.guide_rune_slot != EngravedSlot.SlotId)
        {
            DestroyIndicator();
            return;
        }

        // The arrow is built once and stays until the step stops naming this slot.
        if (null == mIndicator)
        {
            BuildIndicator();
            AddCanvas();
        }
    }
}
