/*
 * Dispatches NewbieStepCompleted each frame that the current step expects this completion type and
 * the summon panel's selected scroll type equals the step's complete_scroll_type.
 */
using UnityEngine;

public class NewbieCompleterPointScrollSelected : NewbieCompleterPoint
{
    public PanelSummon SummonPanel;

    protected override void OnUpdate()
    {
        if (Singleton<NewbieGuideData>.Instance.StepData != null 
            && mCompleteType == Singleton<NewbieGuideData>.Instance.StepData.complete_type 
            && SummonPanel.SelectedScrollType == Singleton<NewbieGuideData>.Instance.StepData.complete_scroll_type)
        {
            GlobalEvent.Dispatch(GameEvent.NewbieStepCompleted, mCompleteType);
        }
    }
}
