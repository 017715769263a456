/*
 * Puts a guide arrow on a card rune type slot while the step's type matches and guide_rune_type
 * equals the slot's rune type, and removes it otherwise.
 */
using UnityEngine;

public class NewbieIndicatorPointRuneSetSlot : NewbieIndicatorPoint
{
    public CardRuneTypeSlot RuneSetSlot;

    protected override void OnIndicatorEnable()
    {
    }
    protected override void OnUpdate()
    {
        if (null == Singleton<NewbieGuideData>.Instance.StepData
            || Singleton<NewbieGuideData>.Instance.StepData.guide_type != mGuideType 
            || Singleton<NewbieGuideData>.Instance.StepData.guide_rune_type != RuneSetSlot.RuneType)
        {
            DestroyIndicator();
            return;
        }

        // The arrow is built once and stays until the step's rune type changes.
        if (null == mIndicator)
        {
            BuildIndicator();
            AddCanvas();
        }
    }
}
