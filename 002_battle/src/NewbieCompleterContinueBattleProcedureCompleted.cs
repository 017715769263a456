/*
 * Polls each frame and finishes the step once battle data exists and its procedure is not paused.
 */
using UnityEngine;

public class NewbieCompleterContinueBattleProcedureCompleted : NewbieCompleter
{
    protected override void OnBegin()
    {
    }

    protected override void OnEnd()
    {
    }

    protected override void OnFrame()
    {
        if (Data.BattleDataMgr != null && !Data.BattleDataMgr.IsProcedurePause)
        {
            Completed();
        }
    }
}
