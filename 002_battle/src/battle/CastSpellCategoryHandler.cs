/*
 * Queues spell-related floating effects on the owner unit, spaced by the default frame interval,
 * for FlutterHandler to start in call order.
 */
using UnityEngine;

namespace battle
{
    public class CastSpellCategoryHandler : FlutterHandler
    {
        public CastSpellCategoryHandler(Unit owner) : base(owner)
        {
            mFlutterInterval = Data.BattleDataMgr.Config.DefaultFlutterFrameInterval;
        }

        public void CastSpell(int spellId)
        {
            mWaitList.Add(new FlutterElementCastSpell(mOwner, Data.BattleDataMgr.Config.FlutterEffectCastSpell, spellId));
        }

        /// <summary>
        /// The stack info is passed through unchanged; when it is not null, the element also
        /// updates the card's stack count as it starts.
        /// </summary>
        public void TriggerSpell(int spellId, TriggerCast.StackInfo stackCount)
        {
            mWaitList.Add(new FlutterElementTriggerSpell(mOwner, Data.BattleDataMgr.Config.FlutterEffectTriggerSpell, spellId, stackCount));
        }

        public void TriggerRunePrefix(commdef.RUNE_PREFIX prefixType)
        {
            mWaitList.Add(new FlutterElementTriggerRunePrefix(mOwner, Data.BattleDataMgr.Config.FlutterEffectTriggerRunePrefix, prefixType));
        }
    }
}
