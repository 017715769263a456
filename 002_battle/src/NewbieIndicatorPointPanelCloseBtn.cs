/*
 * Shows a guide arrow whenever the current step has the configured guide type, with no further
 * target check.
 */
using UnityEngine;

public class NewbieIndicatorPointPanelCloseBtn : NewbieIndicatorPoint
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
            // The arrow is turned 90 degrees about the z axis before layering.
            mIndicator.transform.Rotate(Vector3.forward * 90f);
            AddCanvas();
        }
    }
}
