/*
 * Puts a guide arrow on a panel table toggle while the step's type matches and
 * guide_panel_table_id equals its table id, and removes it otherwise.
 */
using UnityEngine;

public class NewbieIndicatorPointTableToggle : NewbieIndicatorPoint
{
    public TableToggle TableToggle;

    protected override void OnIndicatorEnable()
    {
    }
    protected override void OnUpdate()
    {
        if (null == Singleton<NewbieGuideData>.Instance.StepData
            || Singleton<NewbieGuideData>.Instance.StepData.guide_type != mGuideType 
            || Singleton<NewbieGuideData>.Instance.StepData.guide_panel_table_id != TableToggle.tableId)
        {
            DestroyIndicator();
            return;
        }
        
        // The arrow is built once; switching to a step for another table destroys it.
        if (null == mIndicator)
        {
            BuildIndicator();
            AddCanvas();
        }
    }
}
