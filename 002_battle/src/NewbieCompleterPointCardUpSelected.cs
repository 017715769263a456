/*
 * Each frame that the current step expects this completion type and the card-up slot holds a card,
 * dispatches NewbieStepCompleted with that type.
 */
using UnityEngine;

public class NewbieCompleterPointCardUpSelected : NewbieCompleterPoint
{
    public CardUpSlot CardUpSlot;

    protected override void OnUpdate()
    {
        if (Singleton<NewbieGuideData>.Instance.StepData != null 
            && mCompleteType == Singleton<NewbieGuideData>.Instance.StepData.complete_type 
            && CardUpSlot.CardInfo != null)
        {
            GlobalEvent.Dispatch(GameEvent.NewbieStepCompleted, mCompleteType);
        }
    }
}
