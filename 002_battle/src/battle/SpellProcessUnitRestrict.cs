/*
 * Turns a unit into a puppet of the enemy side. The unit is flagged and given the new position
 * number, and its card is moved into the matching enemy formation slot, reset in place and flipped
 * with CardReverse. A unit that is already flagged only logs an error and is left unchanged. The
 * process ends on its first frame.
 */
namespace battle
{
    using UnityEngine;
    using UnityEngine.UI;

    public class SpellProcessUnitRestrict : SpellProcess
    {
        private SoulRestrict mSoulRestrict;
        protected override void OnEnd()
        {
        }

        protected override void OnFrame()
        {
            this.End();
        }

        protected override void OnStart()
        {
            Unit unit = base.mCaster.Battle.GetUnit(this.mSoulRestrict.UnitId);
            if (unit.IsPuppet)
            {
                Debugger.LogError("束缚灵魂失败，已是灵魂束缚状态，Unit id：" + this.mSoulRestrict.UnitId);
            }
            else
            {
                if (!unit.IsAlly)
                {
                    // A unit that is not an ally is still converted; the log entry is the only
                    // difference.
                    Debugger.LogError("束缚灵魂，已是敌方状态");
                }
                unit.IsPuppet = true;
                unit.Attr.PositionNumber = this.mSoulRestrict.PositionNumber;
                RectTransform[] enemyCardParent = base.mCaster.Battle.BattleUI.GetEnemyCardParent(Data.BattleDataMgr.EnemyFormationType);
                // Position numbers are 1-based, so position 1 uses slot index 0.
                RectTransform slotRect = enemyCardParent[unit.Attr.PositionNumber - 1];
                slotRect.gameObject.SetActive(true);
                RectTransform cardRect = unit.Card.transform as RectTransform;
                cardRect.SetParent(slotRect);
                cardRect.localScale = Vector3.one;
                cardRect.anchoredPosition = Vector2.zero;
                unit.Card.CardReverse();
            }
        }

        public SpellProcessUnitRestrict(Unit caster, SoulRestrict soulRestrict) : base(caster)
        {
            this.mSoulRestrict = soulRestrict;
        }
    }
}
