/*
 * Floating effect for a resisted effect; on start it hands the resist type to the
 * FlutterEffectResist component, skipping that when no prefab was set.
 */
using commdef;
using UnityEngine;

namespace battle
{
    public class FlutterElementEffectResist : FlutterElement
    {
        private BUFF_RESIST_TYPE mType;

        public FlutterElementEffectResist(Unit owner, GameObject effectPrefab, BUFF_RESIST_TYPE type) : base(owner, effectPrefab)
        {
            mType = type;
        }

        protected override void OnStart()
        {
            if(null != mEffect)
            {
                mEffect.GetComponent<FlutterEffectResist>().Refresh(mType);
            }
        }
    }
}
