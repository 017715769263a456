/*
 * Shows the bomb damage number on the floating effect. When started, it also plays the explosion
 * on the hit layer and the bomb sound, and these play even if the prefab was missing.
 */
using commdef;
using UnityEngine;

namespace battle
{
    public class FlutterElementBomb : FlutterElement
    {
        private int mDamage;

        public FlutterElementBomb(Unit owner, GameObject effectPrefab, int damage) : base(owner, effectPrefab)
        {
            mDamage = damage;
        }

        protected override void OnStart()
        {
            if (null != mEffect)
            {
                mEffect.GetComponent<FlutterBomb>().Refresh(mDamage);
            }
            mOwner.EffectManager.AddNormalEffect(Data.BattleDataMgr.Config.EffectBombExplode, mOwner.Card.HitEffectLayer, mOwner.Card.HitEffectLayer.position);
            SeManager.Play(Data.BattleDataMgr.Config.SeCardBomb);
        }
    }
}
