/*
 * Finishes the guide step when the server answers an arena defense-set request with error code OK.
 * A failed reply leaves the step waiting.
 */
using UnityEngine;
using pb;
using garravex;
using pb.arena;

public class NewbieCompleterArenaDefenseSetSuccess : NewbieCompleter
{
    protected override void OnBegin()
    {
        this.RegisterProtocolEvent<S_SET_DEFENSE>(OPCODE.ARENA_S_SET_DEFENSE, OnDefenseSetting);
    }

    protected override void OnEnd()
    {
        
    }

    protected override void OnFrame()
    {
        
    }

    void OnDefenseSetting(S_SET_DEFENSE msg)
    {
        if (msg.error_code == S_SET_DEFENSE.ERROR_CODE.OK)
        {
            Completed();
        }
    }
}
