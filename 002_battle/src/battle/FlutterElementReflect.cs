/*
 * Floating number for reflected damage; on start it writes the amount into the FlutterReflect
 * component if the effect was built.
 */
using UnityEngine;

namespace battle
{
    public class FlutterElementReflect : FlutterElement
    {
        private int mDamage;

        public FlutterElementReflect(Unit owner, GameObject effectPrefab, int damage) : base(owner, effectPrefab)
        {
            mDamage = damage;
        }

        protected override void OnStart()
        {
            if (null != mEffect)
            {
                mEffect.GetComponent<FlutterReflect>().Refresh(mDamage);
            }
        }
    }
}
