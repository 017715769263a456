/*
 * Unpauses the battle procedure as soon as the step starts.
 */
using UnityEngine;

public class NewbieIndicatorAutoContinueBattleProcedure : NewbieIndicator
{
    protected override void OnBegin()
    {
        Data.BattleDataMgr.IsProcedurePause = false;
    }
}
