/*
 * Flies the caster's card from its current local position to the strike point at the centre of the
 * opposing side. When the move completes, it plays the spell's cast effect and sound at that
 * side's centre and a hit effect on every rival-camp target of the shoot. IsStriking is true from
 * OnStart until OnEnd.
 */
namespace battle
{
    using static Data;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class SpellProcessStrikeCenterFlight : SpellProcess
    {
        private MoveLocation mMove;
        private SpellConfig mSpellConfig;
        private SpellShoot mSpellShoot;

        protected override void OnEnd()
        {
            base.mCaster.IsStriking = false;
            // An ally caster hits the enemy centre and an enemy caster hits the ally centre; the
            // same rule picks LocalTo in OnStart.
            Vector2 center =(Vector2)( base.mCaster.IsAlly ? base.mCaster.Battle.BattleUI.AllEnemyCenterEffectPoint.position : base.mCaster.Battle.BattleUI.AllAllyCenterEffectPoint.position);
            base.mCaster.Battle.EffectManager.AddNormalEffect(this.mSpellConfig.EffectCast, base.mCaster.Battle.BattleUI.SpellCastEffectLayer, (Vector3)center);
            SeManager.Play(this.mSpellConfig.SeCast);
            // Only targets in the caster's rival camp get a hit effect, each one placed on that
            // unit's own hit layer.
            List<int> rivalCampTarget = common.Logic.GetRivalCampTarget(base.mCaster.Battle, base.mCaster.UnitData.UnitId, this.mSpellShoot.EffectTargetList);
            for (int counter = 0; counter < rivalCampTarget.Count; counter++)
            {
                Unit unit = base.mCaster.Battle.GetUnit(rivalCampTarget[counter]);
                unit.EffectManager.AddNormalEffect(this.mSpellConfig.EffectHit, unit.Card.HitEffectLayer, unit.Card.HitEffectLayer.position);
            }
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
            base.mCaster.IsStriking = true;
            this.mMove = new MoveLocation(base.mCaster.Card.transform);
            this.mMove.LocalFrom = base.mCaster.Card.transform.localPosition;
            if (base.mCaster.IsAlly)
            {
                // The world strike point is converted into the card's local space through the UI
                // camera so it can serve as LocalTo.
                this.mMove.LocalTo = common.Logic.GetLocalPointByWorld(base.mCaster.Card.transform, base.mCaster.Battle.BattleUI.AllEnemyCenterStrikePoint.position, GameUI.Camera);
            }
            else
            {
                this.mMove.LocalTo = common.Logic.GetLocalPointByWorld(base.mCaster.Card.transform, base.mCaster.Battle.BattleUI.AllAllyCenterStrikePoint.position, GameUI.Camera);
            }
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
            // The configured increment is stored in ten-thousandths, so 500 becomes 0.05; the
            // division is done in double before narrowing to float.
            this.mMove.SpeedIncrement = (float)(BattleDataMgr.Config.CardStrikeFlightSpeedIncrement / 10000d);
            this.mMove.Start();
        }

        public SpellProcessStrikeCenterFlight(Unit caster, SpellShoot spellShoot, SpellConfig spellConfig) : base(caster)
        {
            this.mSpellShoot = spellShoot;
            this.mSpellConfig = spellConfig;
        }
    }
}
