/*
 * Floating effect for a triggered spell; on start it passes the spell id and stack info to
 * FlutterTriggerSpell. Whatever the prefab, it sends the Stack value to the owner's card whenever
 * the stack info is not null.
 */
using UnityEngine;

namespace battle
{
    public class FlutterElementTriggerSpell : FlutterElement
    {
        private int mSpellId;
        private TriggerCast.StackInfo mStackCount;

        public FlutterElementTriggerSpell(Unit owner, GameObject effectPrefab, int spellId, TriggerCast.StackInfo stackCount) : base(owner, effectPrefab)
        {
            mSpellId = spellId;
            mStackCount = stackCount;
        }

        protected override void OnStart()
        {
            if (null != mEffect)
            {
                mEffect.GetComponent<FlutterTriggerSpell>().Refresh(mSpellId, mStackCount);
            }

            if (mStackCount != null)
            {
                mOwner.Card.BattleSpellStackCountUpdate(mSpellId, mStackCount.Stack);
            }
        }
    }
}
