/*
 * Finishes the guide step when the server answers a scroll summon request with error code OK. A
 * failed summon keeps the step waiting.
 */
using UnityEngine;
using pb;
using garravex;
using pb.summon;

public class NewbieCompleterSummonSuccess : NewbieCompleter
{
    protected override void OnBegin()
    {
        this.RegisterProtocolEvent<S_SUMMON_SCROLL>(OPCODE.SUMMON_S_SUMMON_SCROLL, OnScrollSummon);
    }

    protected override void OnEnd()
    {
        
    }

    protected override void OnFrame()
    {
        
    }

    void OnScrollSummon(S_SUMMON_SCROLL msg)
    {
        if(msg.error_code == S_SUMMON_SCROLL.ERROR_CODE.OK)
        {
            Completed();
        }
    }
}
