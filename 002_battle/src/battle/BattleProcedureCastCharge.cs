/*
 * Plays a charge animation for the main caster before a mana-type spell, then continues with
 * BattleProcedureCastSpell for the same SpellCast. The decision is made on the first OnUpdate.
 * With no main cast, a non-mana spell, or a caster not found in the battle, it skips straight to
 * casting. Otherwise it creates and starts a CardChargeManager and advances it each frame until it
 * completes.
 */
using UnityEngine;
using pb;

/// <summary>
/// 宝石充能
/// </summary>
namespace battle
{
    public class BattleProcedureCastCharge : BattleProcedure
    {
        public BattleProcedureCastCharge(Battle battle, SpellCast spellCast) : base(battle)
        {
            mSpellCast = spellCast;
        }


        protected override void OnBegin()
        {
        }


        protected override void OnStop()
        {
        }


        protected override void OnUpdate()
        {
            if (null == mSpellCast.MainCast)
            {
                mBattle.SwitchProcedure(new BattleProcedureCastSpell(mBattle, mSpellCast));
                return;
            }


            // A null mChargeManager marks the first update, so the spell lookup and caster check
            // run only once.
            if (null == mChargeManager)
            {
                garravex.Spell spell = DbcManager.GetSpell(mSpellCast.MainCast.SpellId);
                // Only SPELL_MANA spells get the charge step.
                if (spell.spell_type != commdef.SPELL_TYPE.SPELL_MANA)
                {
                    mBattle.SwitchProcedure(new BattleProcedureCastSpell(mBattle, mSpellCast));
                    return;
                }


                Unit unit = mBattle.GetUnit(mSpellCast.MainCast.CasterId);
                if (null == unit)
                {
                    mBattle.SwitchProcedure(new BattleProcedureCastSpell(mBattle, mSpellCast));
                    return;
                }

                mChargeManager = new CardChargeManager(unit);
                mChargeManager.Start();
            }


            // Once the manager is set, every later update only advances it and waits for
            // IsCompleted.
            mChargeManager.FrameProcess();

            if (mChargeManager.IsCompleted)
            {
                mBattle.SwitchProcedure(new BattleProcedureCastSpell(mBattle, mSpellCast));
            }
        }


        SpellCast mSpellCast;
        CardChargeManager mChargeManager;
    }

}
