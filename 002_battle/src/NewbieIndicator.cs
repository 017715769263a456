/*
 * Base for guide indicators: a subclass acts once in OnBegin, nothing runs per frame, and OnEnd
 * hides the guide mask.
 */
using UnityEngine;

public abstract class NewbieIndicator : Procedure
{
    protected abstract void OnBegin();

    protected override void OnStart()
    {
        OnBegin();
    }

    protected override void OnEnd()
    {
        Singleton<NewbieGuideData>.Instance.Mask.gameObject.SetActive(false);
    }

    protected override void OnUpdate()
    {
        
    }
}
