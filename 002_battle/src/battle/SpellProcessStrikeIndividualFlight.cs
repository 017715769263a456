/*
 * Flies the caster's card to a random strike point on the first rival-camp target of the shoot.
 * When the move completes, it plays the supplied hit effect at that same point on the target's hit
 * layer. IsStriking is true from OnStart until OnEnd. If the shoot has no rival target, no move is
 * created and the process ends on its first frame.
 */
namespace battle
{
    using static Data;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class SpellProcessStrikeIndividualFlight : SpellProcess
    {
        private MoveLocation mMove;
        private UnityEngine.GameObject mHitEffect;
        private SpellShoot mSpellShoot;
        /// <summary>
        /// The world position is chosen in OnStart and reused in OnEnd, so the hit effect lands
        /// where the card was sent.
        /// </summary>
        private Vector3 mHitPoint;

        protected override void OnEnd()
        {
            base.mCaster.IsStriking = false;
            // Targets are looked up again here; the effect goes to the first rival target and is
            // skipped when there is none.
            List<int> rivalCampTarget = common.Logic.GetRivalCampTarget(base.mCaster.Battle, base.mCaster.UnitData.UnitId, this.mSpellShoot.EffectTargetList);
            if (rivalCampTarget.Count != 0)
            {
                Unit unit = base.mCaster.Battle.GetUnit(rivalCampTarget[0]);
                unit.EffectManager.AddNormalEffect(this.mHitEffect, unit.Card.HitEffectLayer, this.mHitPoint);
            }
        }

        protected override void OnFrame()
        {
            // The move is null only when OnStart found no target.
            if (this.mMove == null)
            {
                this.End();
            }
            else
            {
                this.mMove.FrameProcess();
                if (this.mMove.IsCompleted)
                {
                    this.End();
                }
            }
        }

        protected override void OnStart()
        {
            base.mCaster.IsStriking = true;
            List<int> rivalCampTarget = common.Logic.GetRivalCampTarget(base.mCaster.Battle, base.mCaster.UnitData.UnitId, this.mSpellShoot.EffectTargetList);
            if (rivalCampTarget.Count == 0)
            {
                Debugger.LogError("撞击目标不存在");
            }
            else
            {
                Unit unit = base.mCaster.Battle.GetUnit(rivalCampTarget[0]);
                this.mHitPoint = unit.Card.RandomStrikePoint().position;
                this.mMove = new MoveLocation(base.mCaster.Card.transform);
                this.mMove.LocalFrom = base.mCaster.Card.transform.localPosition;
                this.mMove.LocalTo = common.Logic.GetLocalPointByWorld(base.mCaster.Card.transform, this.mHitPoint, GameUI.Camera);
                // A zero or negative configured speed falls back to 30 and logs an error.
                if (BattleDataMgr.Config.CardStrikeFlightSpeed <= 0)
                {
                    this.mMove.Speed = 30;
                    Debugger.LogError("卡牌撞击飞行速度为零");
                }
                else
                {
                    this.mMove.Speed = BattleDataMgr.Config.CardStrikeFlightSpeed;
                }
                this.mMove.SpeedMultiplier = common.Logic.GetBattleSpeedMultiplier();
                // The increment is stored in ten-thousandths, so 2500 gives 0.25.
                this.mMove.SpeedIncrement = (float)(BattleDataMgr.Config.CardStrikeFlightSpeedIncrement / 10000d);
                this.mMove.Start();
            }
        }

        public SpellProcessStrikeIndividualFlight(Unit caster, SpellShoot spellShoot, UnityEngine.GameObject hitEffect) : base(caster)
        {
            this.mSpellShoot = spellShoot;
            this.mHitEffect = hitEffect;
        }
    }
}
