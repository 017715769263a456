/*
 * Flies one mana projectile from a start point to an absorbing unit's mana bottle. On arrival, it
 * plays the absorb effect there and writes the absorb entry's mana into that unit's mana spell and
 * card display. If the unit is missing at start, no projectile is built and the process ends on
 * its first frame.
 */
using UnityEngine;

namespace battle
{
    /// <summary>
    /// 导弹过程——开始飞行
    /// </summary>
    public class ManaProcessFlightStart : GemProcess
    {
        private MatchGemAbsorb mAbsorb;
        private commdef.MANA mManaType;
        private Vector2 mFrom;
        private BattleEffect mFlightEffect;

        public ManaProcessFlightStart(Battle battle, MatchGemAbsorb absorb, commdef.MANA manaType, Vector2 from) : base(battle)
        {
            mAbsorb = absorb;
            mManaType = manaType;
            mFrom = from;
        }

        protected override void OnStart()
        {
            Unit unit = mBattle.GetUnit(mAbsorb.UnitId);
            if (null != unit)
            {
                Vector2 to = unit.Card.GetManaBottlePosition();
                float angle = Vector2.Angle(Vector2.up, to - mFrom);
                Unit currentUnit = mBattle.GetUnit(Data.BattleDataMgr.CurrentTurnUnitId);
                if (!currentUnit.IsAlly)
                {
                    angle = -angle;
                }

                // A configured flight speed of zero or less is logged and replaced with 20.
                int speed = Data.BattleDataMgr.Config.ManaFlightSpeed;
                if (speed <= 0)
                {
                    Debugger.LogError("导弹速度为0");
                    speed = 20;
                }

                GameObject effectPrefab;
                Data.BattleDataMgr.Config.ManaType2FlightEffect.TryGetValue(mManaType, out effectPrefab);
                // The projectile follows a Bezier path from mFrom to the bottle, using the
                // configured speed increment, curve distance percent and take-off angle. It is
                // drawn on the target card's mana flight effect layer.
                mFlightEffect = common.Logic.BuildBattleMoveBezierEffect(effectPrefab, unit.Card.ManaFlightEffectLayer,
                    mFrom, to, speed, Data.BattleDataMgr.Config.ManaFlightSpeedIncrement,
                    Data.BattleDataMgr.Config.ManaFlightBezierDistancePercent, Data.BattleDataMgr.Config.ManaTakeOffAngle);

                SeManager.Play(Data.BattleDataMgr.Config.SeComManaFlight);
            }
        }

        protected override void OnEnd()
        {
            mFlightEffect = null;
            // The unit is looked up again here; if it is no longer found, no absorb effect or mana
            // update happens.
            Unit unit = mBattle.GetUnit(mAbsorb.UnitId);
            if (null != unit)
            {
                GameObject effectPrefab;
                Data.BattleDataMgr.Config.ManaType2AbsorbEffect.TryGetValue(mManaType, out effectPrefab);
                unit.EffectManager.AddNormalEffect(effectPrefab, unit.Card.ManaFlightEffectLayer, unit.Card.GetManaBottlePosition());

                UnitSpell spell = unit.GetManaSpell();
                if (null != spell)
                {
                    // Mana is assigned the absorb entry's value, not added to it.
                    spell.Mana = mAbsorb.Mana;
                    unit.Card.ManaUpdate(spell.Mana, spell.MaxMana);
                }
            }
        }

        protected override void OnFrame()
        {
            // A null effect, such as when the unit was not found at start, ends the process at
            // once.
            if (null == mFlightEffect)
            {
                End();
                return;
            }

            mFlightEffect.FrameProcess();

            if (mFlightEffect.IsCompleted)
            {
                End();
            }
        }
    }
}
