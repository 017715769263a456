/*
 * In OnStart, creates battle units from a list of UnitData, then ends on its first frame. For each
 * entry, it looks up the card template and picks the prefab variant that the side's formation
 * assigns to that position. It instantiates the prefab into the matching 1-based formation slot
 * and fits it to the slot. It then wraps the card in a Unit, initializes the BattleCard component
 * with it, and adds the unit to the battle.
 */
namespace battle
{
    using garravex;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class SpellProcessUnitSummon : SpellProcess
    {
        private List<UnitData> mUnitDataList;

        protected override void OnEnd()
        {
        }

        protected override void OnFrame()
        {
            this.End();
        }

        protected override void OnStart()
        {
            // Both formations and both slot arrays are read once, before the loop, and shared by
            // all summoned units.
            BattleFormation allyFormation =DbcManager.GetBattleFormation(Data.BattleDataMgr.AllyFormationType);
            BattleFormation enemyFormation = DbcManager.GetBattleFormation(Data.BattleDataMgr.EnemyFormationType);
            RectTransform[] allyCardParent = base.mCaster.Battle.BattleUI.GetAllyCardParent(Data.BattleDataMgr.AllyFormationType);
            RectTransform[] enemyCardParent = base.mCaster.Battle.BattleUI.GetEnemyCardParent(Data.BattleDataMgr.EnemyFormationType);
            foreach (UnitData current in this.mUnitDataList)
            {
                Card card = DbcManager.GetCard(current.TemplateId);
                BattleFormation.UnitInfo unitInfo = common.Logic.GetFormationUnitInfoByPositionNumber(current.IsAlly ? allyFormation : enemyFormation, current.PositionNumber);
                UnityEngine.Object prefab;
                // The slot's show type decides the prefab: the upper or lower crystal variant, or
                // the card's default prefab for any other type.
                switch (unitInfo.unit_show_type)
                {
                    case UnitShowType.upper_crystal:
                        prefab = ResourceManager.Load("Prefab/Battle/Card", card.upper_crystal_prefab_name);
                        break;
                    case UnitShowType.lower_crystal:
                        prefab = ResourceManager.Load("Prefab/Battle/Card", card.lower_crystal_prefab_name);
                        break;
                    default:
                        prefab = ResourceManager.Load("Prefab/Battle/Card", card.default_prefab_name);
                        break;
                }
                GameObject cardObject = GameObject.Instantiate(prefab) as GameObject;
                // Appending the unit id keeps instances of the same card template distinct by
                // name.
                cardObject.name = cardObject.name + "_" + current.UnitId;
                RectTransform cardRect = cardObject.transform as RectTransform;
                // Position numbers are 1-based, so ally position 2 uses allyCardParent[1].
                RectTransform slotRect = current.IsAlly ? allyCardParent[current.PositionNumber - 1] : enemyCardParent[current.PositionNumber - 1];
                slotRect.gameObject.SetActive(true);
                cardRect.SetParent(slotRect);
                cardRect.localScale = Vector3.one;
                cardRect.anchoredPosition = Vector2.zero;
                // Scale and anchored position are reset first; copying sizeDelta then makes the
                // card the same size as its slot.
                cardRect.sizeDelta = slotRect.sizeDelta;
                BattleCard instance = cardObject.GetComponent<BattleCard>();
                Unit unit = new Unit(base.mCaster.Battle, current, instance);
                instance.Initialize(unit);
                base.mCaster.Battle.AddUnit(unit);
            }
        }

        public SpellProcessUnitSummon(Unit caster, List<UnitData> unitDataList) : base(caster)
        {
            this.mUnitDataList = unitDataList;
        }
    }
}
