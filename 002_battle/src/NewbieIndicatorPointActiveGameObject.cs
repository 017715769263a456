/*
 * Shows or hides ActiveGameObject for guide steps of a given type and parameter type, instead of
 * building an arrow, so AddCanvas never passes its ready check here.
 */
using System;
using UnityEngine;

public class NewbieIndicatorPointActiveGameObject : NewbieIndicatorPoint
{
    public GameObject ActiveGameObject;
    public string GuideParamTypeName;

    protected garravex.NewbieGuideParamType mGuideParamType;

    protected override void OnIndicatorEnable()
    {
        // Parsed on enable while still nil, so a failed parse is retried next time.
        if (garravex.NewbieGuideParamType.nil == mGuideParamType)
        {
            try
            {
                mGuideParamType = (garravex.NewbieGuideParamType)Enum.Parse(typeof(garravex.NewbieGuideParamType), GuideParamTypeName, true);
            }
            catch (Exception e)
            {
                Debugger.LogException(e);
            }
        }
    }
    protected override void OnUpdate()
    {
        if (null == Singleton<NewbieGuideData>.Instance.StepData
            || Singleton<NewbieGuideData>.Instance.StepData.guide_type != mGuideType
            || Singleton<NewbieGuideData>.Instance.StepData.guide_param_type != mGuideParamType)
        {
            ActiveGameObject.SetActive(false);
            return;
        }

        // For a matching step, only guide_value_1 equal to 1 shows the object; any other value
        // hides it.
        ActiveGameObject.SetActive(1 == Singleton<NewbieGuideData>.Instance.StepData.guide_value_1);
    }
}
