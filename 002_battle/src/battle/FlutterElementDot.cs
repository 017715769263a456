/*
 * Floating number for damage over time; on start it writes the amount into the FlutterDot
 * component, and shows nothing if no prefab was set.
 */
using commdef;
using UnityEngine;

namespace battle
{
    public class FlutterElementDot : FlutterElement
    {
        private int mDamage;

        public FlutterElementDot(Unit owner, GameObject effectPrefab, int damage) : base(owner, effectPrefab)
        {
            mDamage = damage;
        }

        protected override void OnStart()
        {
            if (null != mEffect)
            {
                mEffect.GetComponent<FlutterDot>().Refresh(mDamage);
            }
        }
    }
}
