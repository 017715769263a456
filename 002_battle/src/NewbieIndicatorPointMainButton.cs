/*
 * Puts a guide arrow on a main button while the step's type matches and guide_main_button_id
 * equals the button id, and removes it otherwise.
 */
using UnityEngine;

public class NewbieIndicatorPointMainButton : NewbieIndicatorPoint
{
    public MainButton MainBtn;

    protected override void OnIndicatorEnable()
    {
    }
    protected override void OnUpdate()
    {
        if (null == Singleton<NewbieGuideData>.Instance.StepData 
            || Singleton<NewbieGuideData>.Instance.StepData.guide_type != mGuideType
            || Singleton<NewbieGuideData>.Instance.StepData.guide_main_button_id != MainBtn.ButtonId)
        {
            DestroyIndicator();
            return;
        }

        // The arrow is built once and then layered above the mask.
        if(null == mIndicator)
        {
            BuildIndicator();
            AddCanvas();
        }
    }
}
