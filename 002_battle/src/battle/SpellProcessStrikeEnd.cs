/*
 * Returns the caster's card to its resting local position after its strikes. It uses the
 * configured home speed scaled by the battle speed multiplier, and ends when the move completes.
 */
using static Data;

namespace battle
{
    using UnityEngine;

    public class SpellProcessStrikeEnd : SpellProcess
    {
        private MoveLocation mMove;

        protected override void OnEnd()
        {
        }

        protected override void OnFrame()
        {
            this.mMove.FrameProcess();
            if (this.mMove.IsCompleted)
            {
                this.End();
            }
        }

        protected override void OnStart()
        {
            this.mMove = new MoveLocation(base.mCaster.Card.transform);
            this.mMove.LocalFrom = base.mCaster.Card.transform.localPosition;
            // The unit whose turn it is goes back to its pushed-out turn position rather than the
            // origin. With distance 20, an ally rests at x = 20 and an enemy at x = -20, both with
            // y = 0.
            if (base.mCaster.UnitData.UnitId == BattleDataMgr.CurrentTurnUnitId)
            {
                Vector2 localTo = Vector2.zero;
                if (base.mCaster.IsAlly)
                {
                    localTo.x += BattleDataMgr.Config.CardTurnStartOutDistance;
                }
                else
                {
                    localTo.x -= BattleDataMgr.Config.CardTurnStartOutDistance;
                }

                this.mMove.LocalTo = localTo;
            }
            else
            {
                this.mMove.LocalTo = Vector2.zero;
            }
            // A zero or negative configured speed falls back to 40 and logs an error.
            if (BattleDataMgr.Config.CardStrikeHomeSpeed <= 0)
            {
                this.mMove.Speed = 40;
                Debugger.LogError("卡牌撞击飞行速度为零");
            }
            else
            {
                this.mMove.Speed = BattleDataMgr.Config.CardStrikeHomeSpeed;
            }
            this.mMove.SpeedMultiplier = common.Logic.GetBattleSpeedMultiplier();
            this.mMove.Start();
        }

        public SpellProcessStrikeEnd(Unit caster) : base(caster)
        {
        }
    }
}
