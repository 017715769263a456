/*
 * Each frame that the current guide step expects this completion type and the material slot holds
 * a card, dispatches NewbieStepCompleted with that type.
 */
using UnityEngine;

public class NewbieCompleterPointCardUpMaterialSelected : NewbieCompleterPoint
{
	public CardUpMaterialSlot MaterialSlot;

	protected override void OnUpdate()
	{
		if (Singleton<NewbieGuideData>.Instance.StepData != null
			&& mCompleteType == Singleton<NewbieGuideData>.Instance.StepData.complete_type
			&& MaterialSlot.CardInfo != null)
		{
			GlobalEvent.Dispatch(GameEvent.NewbieStepCompleted, mCompleteType);
		}
	}
}
