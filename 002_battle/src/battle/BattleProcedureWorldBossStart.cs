/*
 * Creates a card and a unit for every unit in every stage list, placing allies in the ally slots
 * and all other units in the world boss slots. It then plays the boss prepare animation on the
 * first enemy unit. When that clip's length has elapsed, the step moves on to the world boss
 * attack step.
 */
using commdef;
using static Data;
using System.Collections.Generic;
using UnityEngine;

namespace battle
{
    public class BattleProcedureWorldBossStart : BattleProcedure
    {
        private float mEndTime;

        public BattleProcedureWorldBossStart(Battle battle)
            : base(battle)
        {
        }

        protected override void OnBegin()
        {
            // Cards are built first, so the enemy unit list below holds the newly created boss
            // units.
            BuildBattleCard();
            List<Unit> bossUnitList = mBattle.GetEnemyUnit();
            // Only the first enemy unit returned is animated, and it is treated as the boss.
            mEndTime = Time.time + common.Logic.GetAnimationLength(bossUnitList[0].Card.AnimatorCtrl, "world_boss_prepare");
            bossUnitList[0].Card.AnimatorCtrl.Play("world_boss_prepare", 0, 0f);
        }

        protected override void OnStop()
        {
        }

        protected override void OnUpdate()
        {
            if (Time.time >= mEndTime)
            {
                mBattle.SwitchProcedure(new BattleProcedureWorldBossPlaying(mBattle));
            }
        }

        private void BuildBattleCard()
        {
            // Every card gets scale 1, a zero anchored offset and its slot's size, so it fills the
            // slot.
            Vector3 ARCHOR = Vector3.one;
            Vector2 POS = Vector2.zero;

            // Allies use the thumbnail prefab and all other units the world boss card prefab. Both
            // are loaded once, before the loops.
            Object levelCardRes = ResourceManager.Load("Prefab/Battle/Main", "BattleCardThumbnail");
            Object cardRes = ResourceManager.Load("Prefab/Battle/Main", "BattleCardWorldBoss");
            for (int i = 0; i < BattleDataMgr.Data.StageUnitDataList.Count; i++)
            {
                List<UnitData> unitDataList = BattleDataMgr.Data.StageUnitDataList[i];
                for (int j = 0; j < unitDataList.Count; j++)
                {
                    Object res = unitDataList[j].IsAlly ? levelCardRes : cardRes;
                    GameObject cardGo = Object.Instantiate(res) as GameObject;
                    // The unit id is appended to the instance name. For example, unit 7 gives
                    // BattleCardThumbnail(Clone)_7.
                    cardGo.name = cardGo.name + "_" + unitDataList[j].UnitId;

                    RectTransform cardRt = cardGo.transform as RectTransform;
                    // PositionNumber is 1-based, so position 1 maps to slot index 0.
                    Transform posTransform = unitDataList[j].IsAlly ? mBattle.BattleUI.Ally20CardParent[unitDataList[j].PositionNumber - 1] : mBattle.BattleUI.WorldBossParent[unitDataList[j].PositionNumber - 1];
                    // Slots are turned on only when a card is placed in them.
                    posTransform.gameObject.SetActive(true);
                    RectTransform posRt = posTransform as RectTransform;
                    cardRt.SetParent(posTransform);

                    cardRt.localScale = ARCHOR;
                    cardRt.anchoredPosition = POS;
                    cardRt.sizeDelta = posRt.sizeDelta;
                    BattleCard cardBase = cardGo.GetComponent<BattleCard>();
                    // The unit is given to the card's Initialize before it is added to the battle.
                    Unit unit = new Unit(mBattle, unitDataList[j], cardBase);
                    cardBase.Initialize(unit);
                    mBattle.AddUnit(unit);
                }
            }
        }
    }
}
