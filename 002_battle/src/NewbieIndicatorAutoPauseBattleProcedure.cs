/*
 * Waits for BattleProcedureStart with exactly the given procedure type, then sets the battle's
 * IsProcedurePause flag. Starts of other procedures are ignored.
 */
using UnityEngine;
using System;

public class NewbieIndicatorAutoPauseBattleProcedure : NewbieIndicator
{
    private Type mBattleProcedureType;

    public NewbieIndicatorAutoPauseBattleProcedure(Type battleProcedureType)
    {
        mBattleProcedureType = battleProcedureType;
    }

    protected override void OnBegin()
    {
        this.RegisterGlobalEvent<Type>(GameEvent.BattleProcedureStart, OnBattleProcedureStart);
    }

    void OnBattleProcedureStart(Type type)
    {
        if (type == mBattleProcedureType)
        {
            Data.BattleDataMgr.IsProcedurePause = true;
        }
    }
}
