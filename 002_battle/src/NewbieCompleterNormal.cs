/*
 * Finishes the step when a NewbieStepCompleted event carries the complete type given at
 * construction. Events for other types are ignored, so many step kinds share this one class.
 */
using UnityEngine;
using garravex;

public class NewbieCompleterNormal : NewbieCompleter
{
    private NewbieGuideCompleteType mCompleteType;

    public NewbieCompleterNormal(NewbieGuideCompleteType completeType)
    {
        mCompleteType = completeType;
    }

    protected override void OnBegin()
    {
        this.RegisterGlobalEvent<NewbieGuideCompleteType>(GameEvent.NewbieStepCompleted, OnStepCompleted);
    }

    protected override void OnEnd()
    {
        
    }

    protected override void OnFrame()
    {

    }

    void OnStepCompleted(NewbieGuideCompleteType completeType)
    {
        if (completeType == mCompleteType)
        {
            Completed();
        }
    }
}
