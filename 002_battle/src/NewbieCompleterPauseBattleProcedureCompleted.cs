/*
 * Polls each frame and finishes the step once battle data exists and its procedure is paused.
 */
using UnityEngine;

public class NewbieCompleterPauseBattleProcedureCompleted : NewbieCompleter
{
    protected override void OnBegin()
    {
    }

    protected override void OnEnd()
    {
    }

    protected override void OnFrame()
    {
        if (Data.BattleDataMgr != null && Data.BattleDataMgr.IsProcedurePause)
        {
            Completed();
        }
    }
}
