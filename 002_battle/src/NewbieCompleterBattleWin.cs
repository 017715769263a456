/*
 * Finishes the guide step when the server's battle-end message reports a win. Any other result
 * leaves the step open.
 */
using UnityEngine;
using pb.battle;

public class NewbieCompleterBattleWin : NewbieCompleter
{
    protected override void OnBegin()
    {
        this.RegisterProtocolEvent<S_BATTLE_END>(pb.OPCODE.BATTLE_S_BATTLE_END, OnBattleEnd);
    }

    protected override void OnEnd()
    {
        
    }

    protected override void OnFrame()
    {
        
    }

    void OnBattleEnd(S_BATTLE_END msg)
    {
        if (msg.result == commdef.BATTLE_RESULT.BR_WIN)
        {
            Completed();
        }
    }
}
