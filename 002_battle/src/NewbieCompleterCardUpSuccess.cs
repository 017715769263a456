/*
 * Finishes the guide step when the server answers a card power-up request with error code OK. A
 * failed power-up keeps the step waiting.
 */
using UnityEngine;
using pb;
using garravex;
using pb.card;

public class NewbieCompleterCardUpSuccess : NewbieCompleter
{
    protected override void OnBegin()
    {
        this.RegisterProtocolEvent<S_POWER_UP>(OPCODE.CARD_S_POWER_UP, OnCardPowerup);
    }

    protected override void OnEnd()
    {
        
    }

    protected override void OnFrame()
    {
        
    }

    void OnCardPowerup(S_POWER_UP msg)
    {
        if (msg.error_code == S_POWER_UP.ERROR_CODE.OK)
        {
            Completed();
        }
    }
}
