/*
 * Holds a spell's attack type and its cast effect, cast sound and hit effect. The readonly fields
 * are set once in the constructor and cannot change afterwards.
 */
using UnityEngine;

namespace battle
{
    public class SpellConfig
    {
        public readonly AttackType AttackType;
        public readonly GameObject EffectCast;                  // 释放特效
        public readonly SoundEffect SeCast;                     // 释放音效
        public readonly GameObject EffectHit;                   // 命中特效
        
        public SpellConfig(AttackType attackType, GameObject effectCast, SoundEffect seCast, GameObject effectHit)
        {
            AttackType = attackType;
            EffectCast = effectCast;
            SeCast = seCast;
            EffectHit = effectHit;
        }
    }
}
