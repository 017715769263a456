/*
 * Finishes the guide step when a BattleProcedureStart event reports exactly the battle procedure
 * type given to the constructor.
 */
using UnityEngine;
using System;

public class NewbieCompleterBattleProcedure : NewbieCompleter
{
    private Type mBattleProcedureType;

    public NewbieCompleterBattleProcedure(Type battleProcedureType)
    {
        mBattleProcedureType = battleProcedureType;
    }

    protected override void OnBegin()
    {
        this.RegisterGlobalEvent<Type>(GameEvent.BattleProcedureStart, OnBattleProcedureStart);
    }
    protected override void OnEnd()
    {
        
    }

    protected override void OnFrame()
    {
        
    }

    void OnBattleProcedureStart(Type type)
    {
        // This is exact Type equality, so a subclass of the expected procedure type does not
        // complete the step.
        if (type == mBattleProcedureType)
        {
            Completed();
        }
    }
}
