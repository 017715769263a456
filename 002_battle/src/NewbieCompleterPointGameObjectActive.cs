/*
 * Dispatches NewbieStepCompleted each frame that the current step expects this completion type and
 * the watched GameObject is active in the hierarchy.
 */
using UnityEngine;

public class NewbieCompleterPointGameObjectActive : NewbieCompleterPoint
{
    public GameObject GameObject;

    protected override void OnUpdate()
    {
		if (Singleton<NewbieGuideData>.Instance.StepData != null 
            && mCompleteType == Singleton<NewbieGuideData>.Instance.StepData.complete_type
            && GameObject.activeInHierarchy)
        {
            GlobalEvent.Dispatch(GameEvent.NewbieStepCompleted, mCompleteType);
        }
    }
}
