/*
 * Finishes the guide step when the server's rune card power-up reply carries error code OK. Any
 * other code keeps the step waiting for a later reply.
 */
using UnityEngine;
using pb;
using garravex;
using pb.rune;

public class NewbieCompleterBagCardRuneUpSuccessServer : NewbieCompleter
{
    protected override void OnBegin()
    {
        this.RegisterProtocolEvent<S_CARD_POWER_UP>(OPCODE.RUNE_S_CARD_POWER_UP, OnBagCardEngravedRuneUp);
    }

    protected override void OnEnd()
    {
        
    }

    protected override void OnFrame()
    {
        
    }

    void OnBagCardEngravedRuneUp(S_CARD_POWER_UP msg)
    {
        if (msg.error_code == S_CARD_POWER_UP.ERROR_CODE.OK)
        {
            Completed();
        }
    }
}
