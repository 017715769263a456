/*
 * Ends the current unit's turn. On begin it clears CurrentTurnUnitId, hides the unit's turn mark
 * and starts moving its card from its current local offset back to zero at the configured speed
 * scaled by the battle speed multiplier. Each update advances the move and calls the battle's next
 * action once it completes; if no unit matches the id, the next action runs at once.
 */
using UnityEngine;
using static Data;
using Debug = UnityEngine.Debugger;

namespace battle
{
    public class BattleProcedureTurnEnd : BattleProcedure
    {
        private MoveLocation mMove;

        public BattleProcedureTurnEnd(Battle battle) 
            : base(battle)
        {
        }

        protected override void OnBegin()
        {
            int unitId = BattleDataMgr.CurrentTurnUnitId;
            // The id is cleared before the lookup, so it is zero afterwards even when no unit is
            // found.
            BattleDataMgr.CurrentTurnUnitId = 0;
            Unit unit = mBattle.GetUnit(unitId);
            if (unit == null)
            {
                mBattle.ExecuteNextBattleAction();
                return;
            }
            // 卡牌回归
            unit.Card.SetTurnMarkActive(false);
            mMove = new MoveLocation(unit.Card.transform);
            mMove.LocalFrom = (Vector2)unit.Card.transform.localPosition;
            mMove.LocalTo = Vector2.zero;
            if (BattleDataMgr.Config.CardTurnStartOutSpeed <= 0)
            {
                // A non-positive configured speed falls back to 5 and is logged.
                mMove.Speed = 5;
                Debug.LogError("卡牌出位速度为零");
            }
            else
            {
                mMove.Speed = BattleDataMgr.Config.CardTurnStartOutSpeed;
            }
            mMove.SpeedMultiplier = common.Logic.GetBattleSpeedMultiplier();
            mMove.Start();
        }

        protected override void OnStop()
        {
        }

        protected override void OnUpdate()
        {
            mMove.FrameProcess();
            if (mMove.IsCompleted)
            {
                mBattle.ExecuteNextBattleAction();
            }
        }
    }
}
