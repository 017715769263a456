/*
 * Finishes the guide step on the RunePowerupSuccess global event, which carries no payload and has
 * nothing to check.
 */
using UnityEngine;

public class NewbieCompleterBagCardRuneUpSuccess : NewbieCompleter
{
    protected override void OnBegin()
    {
        RegisterGlobalEvent(GameEvent.RunePowerupSuccess, OnRunePowerupSuccess);
    }
    protected override void OnEnd()
    {
        
    }

    protected override void OnFrame()
    {
        
    }

    void OnRunePowerupSuccess()
    {
        Completed();
    }
}
