/*
 * Floating effect that shows a cast spell by passing its id to the FlutterCastSpell component on
 * start; with no prefab, nothing is shown.
 */
using commdef;
using UnityEngine;

namespace battle
{
    public class FlutterElementCastSpell : FlutterElement
    {
        private int mSpellId;

        public FlutterElementCastSpell(Unit owner, GameObject effectPrefab, int spellId) : base(owner, effectPrefab)
        {
            mSpellId = spellId;
        }

        protected override void OnStart()
        {
            if (null != mEffect)
            {
                mEffect.GetComponent<FlutterCastSpell>().Refresh(mSpellId);
            }
        }
    }
}
