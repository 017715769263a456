/*
 * Puts a guide arrow on a summon bar while the step's type matches and guide_scroll_type equals
 * the bar's scroll type, and removes it otherwise.
 */
using UnityEngine;

public class NewbieIndicatorPointSummonBar : NewbieIndicatorPoint
{
    public SummonBar SummonBar;

    protected override void OnIndicatorEnable()
    {
    }
    protected override void OnUpdate()
    {
        if (null == Singleton<NewbieGuideData>.Instance.StepData
            || Singleton<NewbieGuideData>.Instance.StepData.guide_type != mGuideType 
            || Singleton<NewbieGuideData>.Instance.StepData.guide_scroll_type != SummonBar.ScrollType)
        {
            DestroyIndicator();
            return;
        }

        // The arrow is built once and then layered above the mask.
        if (null == mIndicator)
        {
            BuildIndicator();
            AddCanvas();
        }
    }
}
