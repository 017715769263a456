/*
 * Queues damage and recovery floating numbers for the owner unit, spaced by the default frame
 * interval, for FlutterHandler to start in call order.
 */
using commdef;
using static Data;
using UnityEngine;

namespace battle
{
    public class DamageCategoryHandler : FlutterHandler
    {
        public DamageCategoryHandler(Unit owner) : base(owner)
        {
            mFlutterInterval = BattleDataMgr.Config.DefaultFlutterFrameInterval;
        }

        public void Damage(SPELL_DAMAGE_TYPE type, int damage)
        {
            // An INVALID type is not queued: the zero-damage hit effect and sound play at once, so
            // they skip the interval and show no number.
            if (type == SPELL_DAMAGE_TYPE.INVALID)
            {
                mOwner.EffectManager.AddNormalEffect(BattleDataMgr.Config.EffectComZeroDamage, mOwner.Card.HitEffectLayer, mOwner.Card.HitEffectLayer.position);
                SeManager.Play(BattleDataMgr.Config.SeSpellComHitZeroDamage);
                return;
            }

            // The damage element picks its sound and result banner from the type and amount when
            // it starts.
            mWaitList.Add(new FlutterElementDamage(mOwner, BattleDataMgr.Config.FlutterEffectDamage, type, damage));
        }

        public void Heal(int heal)
        {
            mWaitList.Add(new FlutterElementRecovery(mOwner, BattleDataMgr.Config.FlutterEffectRecovery, heal));
        }

        public void Leech(int leech)
        {
            mWaitList.Add(new FlutterElementLeech(mOwner, BattleDataMgr.Config.FlutterEffectLeech, leech));
        }

        public void Hot(int hp)
        {
            mWaitList.Add(new FlutterElementHot(mOwner, BattleDataMgr.Config.FlutterEffectHot, hp));
        }

        public void Reflect(int damage)
        {
            mWaitList.Add(new FlutterElementReflect(mOwner, BattleDataMgr.Config.FlutterEffectReflect, damage));
        }
    }
}
