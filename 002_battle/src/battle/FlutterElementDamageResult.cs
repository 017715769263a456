/*
 * Floating banner for a damage result; on start it passes the damage type to the
 * FlutterDamageResult component, if a prefab was set.
 */
using commdef;
using UnityEngine;

namespace battle
{
    public class FlutterElementDamageResult : FlutterElement
    {
        private SPELL_DAMAGE_TYPE mType;

        public FlutterElementDamageResult(Unit owner, GameObject effectPrefab, SPELL_DAMAGE_TYPE type) : base(owner, effectPrefab)
        {
            mType = type;
        }

        protected override void OnStart()
        {
            if (null != mEffect)
            {
                mEffect.GetComponent<FlutterDamageResult>().Refresh(mType);
            }
        }
    }
}
