/*
 * Dispatches NewbieStepCompleted each frame that the current step expects this completion type and
 * the sheet's current table equals the step's complete_panel_table_id.
 */
using UnityEngine;

public class NewbieCompleterPointTableOpen : NewbieCompleterPoint
{
	public PanelSheet Sheet;

	protected override void OnUpdate()
	{
		if (Singleton<NewbieGuideData>.Instance.StepData != null && 
            mCompleteType == Singleton<NewbieGuideData>.Instance.StepData.complete_type 
            && Sheet.CurrentTableId == Singleton<NewbieGuideData>.Instance.StepData.complete_panel_table_id)
		{
			GlobalEvent.Dispatch(GameEvent.NewbieStepCompleted, mCompleteType);
		}
	}
}
