/*
 * Floating damage number that, when started, writes the amount into the FlutterDamage component
 * and chooses hit feedback from the damage type. Every handled type plays the zero-damage effect
 * and sound when the amount is 0 or less; otherwise each type plays its own hit sound.
 */
using commdef;
using UnityEngine;

namespace battle
{
    public class FlutterElementDamage : FlutterElement
    {
        private SPELL_DAMAGE_TYPE mDamageType;
        private int mDamage;

        public FlutterElementDamage(Unit owner, GameObject effectPrefab, SPELL_DAMAGE_TYPE damageType, int damage) : base(owner, effectPrefab)
        {
            mDamageType = damageType;
            mDamage = damage;
        }

        protected override void OnStart()
        {
            if (null != mEffect)
            {
                mEffect.GetComponent<FlutterDamage>().Refresh(mDamage);
            }

            // Critical, missing and crushing hits also ask the owner unit for a result banner;
            // normal hits do not. For example, CRITICAL with 120 shows 120, the banner and the
            // crit sound, while CRITICAL with 0 plays the zero-damage effect instead of the crit
            // sound.
            switch (mDamageType)
            {
                case SPELL_DAMAGE_TYPE.NORMAL:
                    // A zero or negative normal hit still shows its number, but plays the
                    // zero-damage effect instead of the normal hit sound.
                    if (mDamage <= 0)
                    {
                        mOwner.EffectManager.AddNormalEffect(Data.BattleDataMgr.Config.EffectComZeroDamage, mOwner.Card.HitEffectLayer, mOwner.Card.HitEffectLayer.position);
                        SeManager.Play(Data.BattleDataMgr.Config.SeSpellComHitZeroDamage);
                    }
                    else
                    {
                        SeManager.Play(Data.BattleDataMgr.Config.SeSpellComHitNormal);
                    }
                    break;
                case SPELL_DAMAGE_TYPE.CRITICAL:
                    mOwner.DamageResult(mDamageType);
                    if (mDamage <= 0)
                    {
                        mOwner.EffectManager.AddNormalEffect(Data.BattleDataMgr.Config.EffectComZeroDamage, mOwner.Card.HitEffectLayer, mOwner.Card.HitEffectLayer.position);
                        SeManager.Play(Data.BattleDataMgr.Config.SeSpellComHitZeroDamage);
                    }
                    else
                    {
                        SeManager.Play(Data.BattleDataMgr.Config.SeSpellComHitCrit);
                    }
                    break;
                case SPELL_DAMAGE_TYPE.MISSING:
                    mOwner.DamageResult(mDamageType);
                    if (mDamage <= 0)
                    {
                        mOwner.EffectManager.AddNormalEffect(Data.BattleDataMgr.Config.EffectComZeroDamage, mOwner.Card.HitEffectLayer, mOwner.Card.HitEffectLayer.position);
                        SeManager.Play(Data.BattleDataMgr.Config.SeSpellComHitZeroDamage);
                    }
                    else
                    {
                        SeManager.Play(Data.BattleDataMgr.Config.SeSpellComHitMiss);
                    }
                    break;
                case SPELL_DAMAGE_TYPE.CRUSHING:
                    mOwner.DamageResult(mDamageType);
                    if (mDamage <= 0)
                    {
                        mOwner.EffectManager.AddNormalEffect(Data.BattleDataMgr.Config.EffectComZeroDamage, mOwner.Card.HitEffectLayer, mOwner.Card.HitEffectLayer.position);
                        SeManager.Play(Data.BattleDataMgr.Config.SeSpellComHitZeroDamage);
                    }
                    else
                    {
                        SeManager.Play(Data.BattleDataMgr.Config.SeSpellComHitPower);
                    }
                    break;
                // Any other type still shows the number but plays no sound and only logs an error;
                // DamageCategoryHandler handles INVALID before queuing.
                default:
                    Debugger.LogError("FlutterElementDamage，技能伤害类型未处理：" + mDamageType);
                    break;
            }
        }
    }
}
