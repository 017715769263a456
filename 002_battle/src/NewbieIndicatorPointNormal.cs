/*
 * Shows a guide arrow on this element whenever the current step has the configured guide type,
 * with no further target check, and removes it otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewbieIndicatorPointNormal : NewbieIndicatorPoint
{
    protected override void OnIndicatorEnable()
    {
    }
    protected override void OnUpdate()
    {
        if (null == Singleton<NewbieGuideData>.Instance.StepData
            || Singleton<NewbieGuideData>.Instance.StepData.guide_type != mGuideType)
        {
            DestroyIndicator();
            return;
        }

        if (null == mIndicator)
        {
            BuildIndicator();
            AddCanvas();
        }
    }
}
