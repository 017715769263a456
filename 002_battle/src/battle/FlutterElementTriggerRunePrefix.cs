/*
 * Floating effect for a triggered rune prefix; on start it passes the prefix type to the
 * FlutterTriggerRunePrefix component when a prefab was set.
 */
using commdef;
using UnityEngine;

namespace battle
{
    public class FlutterElementTriggerRunePrefix : FlutterElement
    {
        private RUNE_PREFIX mPrefixType;

        public FlutterElementTriggerRunePrefix(Unit owner, GameObject effectPrefab, RUNE_PREFIX prefixType) : base(owner, effectPrefab)
        {
            mPrefixType = prefixType;
        }

        protected override void OnStart()
        {
            if (null != mEffect)
            {
                mEffect.GetComponent<FlutterTriggerRunePrefix>().Refresh(mPrefixType);
            }
        }
    }
}
