/*
 * Finishes the guide step when the server answers a rune engrave request with error code OK. Other
 * codes are ignored, so a later success still completes it.
 */
using UnityEngine;
using pb;
using garravex;
using pb.rune;

public class NewbieCompleterEngraveSuccess : NewbieCompleter
{
    protected override void OnBegin()
    {
        this.RegisterProtocolEvent<S_ENGRAVE>(OPCODE.RUNE_S_ENGRAVE, OnEngraveRune);
    }

    protected override void OnEnd()
    {
        
    }

    protected override void OnFrame()
    {
        
    }

    void OnEngraveRune(S_ENGRAVE msg)
    {
        if (msg.error_code == S_ENGRAVE.ERROR_CODE.OK)
        {
            Completed();
        }
    }
}
