/*
 * Moves the caster's card horizontally away from the rival side as a wind-up before a strike. It
 * uses the configured charge speed scaled by the battle speed multiplier, and ends when the move
 * completes.
 */
namespace battle
{
    using static Data;
    using UnityEngine;
    using UnityEngine.UI;

    public class SpellProcessStrikeCharge : SpellProcess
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
            // The target keeps the current y and shifts only x: from x = 0 with distance 40, an
            // ally goes to x = -40 and an enemy goes to x = 40.
            Vector2 localTo = base.mCaster.Card.transform.localPosition;
            if (base.mCaster.IsAlly)
            {
                localTo.x -= BattleDataMgr.Config.CardStrikeChargeDistance;
            }
            else
            {
                localTo.x += BattleDataMgr.Config.CardStrikeChargeDistance;
            }
            this.mMove.LocalTo = localTo;
            // A zero or negative configured speed falls back to 10 and logs an error.
            if (BattleDataMgr.Config.CardStrikeChargeSpeed <= 0)
            {
                this.mMove.Speed = 10;
                Debugger.LogError("卡牌撞击的蓄力速度为零");
            }
            else
            {
                this.mMove.Speed = BattleDataMgr.Config.CardStrikeChargeSpeed;
            }
            this.mMove.SpeedMultiplier = common.Logic.GetBattleSpeedMultiplier();
            this.mMove.Start();
        }

        public SpellProcessStrikeCharge(Unit caster) : base(caster)
        {
        }
    }
}
