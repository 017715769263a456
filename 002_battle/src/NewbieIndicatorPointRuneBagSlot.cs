/*
 * Puts a guide arrow on a rune bag slot while the step's type matches and guide_value_1 equals the
 * slot id, and removes it otherwise.
 */
using UnityEngine;

public class NewbieIndicatorPointRuneBagSlot : NewbieIndicatorPoint
{
    public RuneBagSlot BagSlot;

    protected override void OnIndicatorEnable()
    {
    }
    protected override void OnUpdate()
    {
        if (null == Singleton<NewbieGuideData>.Instance.StepData
            || Singleton<NewbieGuideData>.Instance.StepData.guide_type != mGuideType 
            || Singleton<NewbieGuideData>.Instance.StepData.guide_value_1 != BagSlot.SlotId)
        {
            DestroyIndicator();
            return;
        }

        // The arrow is built once; the base Update keeps retrying AddCanvas until it succeeds.
        if (null == mIndicator)
        {
            BuildIndicator();
            AddCanvas();
        }
    }
}
