/*
 * Pulls the caster's card back horizontally by the continue-strike distance between two
 * consecutive strikes, starting from wherever the previous strike left it. It ends when the move
 * completes.
 */
using static Data;

namespace battle
{
    using UnityEngine;

    public class SpellProcessStrikeContinue : SpellProcess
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
            // Only x changes: allies move toward negative x and enemies toward positive x. A card
            // at x = 120 with distance 30 goes to 90 as an ally or to 150 as an enemy.
            Vector2 localTo = base.mCaster.Card.transform.localPosition;
            if (base.mCaster.IsAlly)
            {
                localTo.x -= BattleDataMgr.Config.CardContinueStrikeBackDistance;
            }
            else
            {
                localTo.x += BattleDataMgr.Config.CardContinueStrikeBackDistance;
            }
            this.mMove.LocalTo = localTo;
            // A zero or negative configured speed falls back to 10 and logs an error.
            if (BattleDataMgr.Config.CardContinueStrikeBackSpeed <= 0)
            {
                this.mMove.Speed = 10;
                Debugger.LogError("卡牌连续撞击的速度为零");
            }
            else
            {
                this.mMove.Speed = BattleDataMgr.Config.CardContinueStrikeBackSpeed;
            }
            this.mMove.SpeedMultiplier = common.Logic.GetBattleSpeedMultiplier();
            this.mMove.Start();
        }

        public SpellProcessStrikeContinue(Unit caster) : base(caster)
        {
        }
    }
}
