/*
 * Dispatches NewbieStepCompleted each frame that the step expects this type and the formation slot
 * is active at the position given by the step's complete_value.
 */
using UnityEngine;

public class NewbieCompleterPointFormationSlot : NewbieCompleterPoint
{
	public FormationCardSlot FormationSlot;

	protected override void OnUpdate()
	{
		if (Singleton<NewbieGuideData>.Instance.StepData != null 
			&& mCompleteType == Singleton<NewbieGuideData>.Instance.StepData.complete_type 
			&& FormationSlot.IsActive 
			&& FormationSlot.PositionNumber == Singleton<NewbieGuideData>.Instance.StepData.complete_value)
		{
			GlobalEvent.Dispatch(GameEvent.NewbieStepCompleted, mCompleteType);
		}
	}
}
