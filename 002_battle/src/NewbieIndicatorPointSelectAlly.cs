/*
 * Puts a guide arrow on an allied battle card when three checks pass: the step's type matches,
 * guide_value_1 equals the owner's position number, and the running battle procedure is the one
 * mapped from the step's parameter type.
 */
using System;
using UnityEngine;

public class NewbieIndicatorPointSelectAlly : NewbieIndicatorPoint
{
    public BattleCardNormal BattleCard;

    private Type mBattleProcedureType;

    protected override void OnIndicatorEnable()
    {
        // Registered on each enable. The procedure type stays null until the first
        // BattleProcedureStart event, so no arrow appears before that.
        RegisterGlobalEvent<Type>(GameEvent.BattleProcedureStart, OnBattleProcedureStart);
    }

    protected override void OnUpdate()
    {
        if (null == Singleton<NewbieGuideData>.Instance.StepData
            || Singleton<NewbieGuideData>.Instance.StepData.guide_type != mGuideType
            || null == BattleCard.Owner
            || Singleton<NewbieGuideData>.Instance.StepData.guide_value_1 != BattleCard.Owner.Attr.PositionNumber
            || !BattleCard.Owner.IsAlly
            || null == mBattleProcedureType || mBattleProcedureType != GetBattleProcedureType(Singleton<NewbieGuideData>.Instance.StepData.guide_param_type))
        {
            DestroyIndicator();
            return;
        }

        if (null == mIndicator)
        {
            BuildIndicator();
            AddCanvas();
        }
    }

    private void OnBattleProcedureStart(Type type)
    {
        mBattleProcedureType = type;
        // Re-evaluates as soon as a procedure starts, instead of waiting for the next frame.
        OnUpdate();
    }

    private Type GetBattleProcedureType(garravex.NewbieGuideParamType paramType)
    {
        switch (paramType)
        {
            case garravex.NewbieGuideParamType.in_battle_procedure_wait:
                {
                    return typeof(battle.BattleProcedureBattleWait);
                }
            case garravex.NewbieGuideParamType.in_battle_procedure_select_target:
                {
                    return typeof(battle.BattleProcedureSelectTarget);
                }
            default:
                // Other parameter types map to null, which never equals the non-null procedure
                // type, so such steps show no arrow here.
                return null;
        }
    }
}
