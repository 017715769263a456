/*
 * Puts a guide arrow on a formation waiting card slot while the step's type matches and
 * guide_value_1 equals the slot id, and removes it otherwise.
 */
using UnityEngine;

public class NewbieIndicatorPointFormationWaitSlot : NewbieIndicatorPoint
{
    public FormationWaitCardSlot WaitCardSlot;

    protected override void OnIndicatorEnable()
    {
    }
    protected override void OnUpdate()
    {
        if (null == Singleton<NewbieGuideData>.Instance.StepData
            || Singleton<NewbieGuideData>.Instance.StepData.guide_type != mGuideType
            || Singleton<NewbieGuideData>.Instance.StepData.guide_value_1 != WaitCardSlot.SlotId)
        {
            DestroyIndicator();
            return;
        }

        // The arrow is built once per match; a step for another slot destroys it here.
        if (null == mIndicator)
        {
            BuildIndicator();
            AddCanvas();
        }
    }
}
