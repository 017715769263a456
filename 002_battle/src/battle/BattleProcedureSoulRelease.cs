/*
 * Frees units from the puppet state. On begin each listed id is looked up; puppet units lose that
 * flag, get their own position number back, and their card is moved into the ally formation slot
 * at scale one and zero anchored offset with its reversed face restored. The battle then moves
 * straight to its next action, so all the work finishes within begin.
 */
using System.Collections.Generic;
using UnityEngine;
using static Data;
using Debug = UnityEngine.Debugger;


namespace battle
{
    /// <summary>
    /// 灵魂束缚状态处理
    /// </summary>
    public class BattleProcedureSoulRelease : BattleProcedure
    {
        private List<int> mUnitIdList;

        public BattleProcedureSoulRelease(Battle battle, List<int> unitIdList)
            : base(battle)
        {
            mUnitIdList = unitIdList;
        }

        protected override void OnBegin()
        {
            SoulRelease();
            mBattle.ExecuteNextBattleAction();
        }

        protected override void OnStop()
        {
        }

        protected override void OnUpdate()
        {
        }

        #region Private Method
        private void SoulRelease()
        {
            RectTransform[] allyRoots = mBattle.BattleUI.GetAllyCardParent(BattleDataMgr.AllyFormationType);
            Vector3 scale = Vector3.one;
            Vector2 posZero = Vector2.zero;
            for (int i = 0; i < mUnitIdList.Count; ++i)
            {
                Unit unit = mBattle.GetUnit(mUnitIdList[i]);
                // Units that are not puppets are logged and skipped, leaving their card where it
                // is.
                if (!unit.IsPuppet)
                {
                    Debug.LogError("释放灵魂失败，非灵魂束缚状态，Unit id：" + mUnitIdList[i]);
                    continue;
                }
                if(unit.IsAlly == true)
                {
                    // An ally is only logged; it is still released and placed into an ally slot.
                    Debug.LogError("释放灵魂，非敌方状态");
                }
                unit.IsPuppet = false;
                unit.Attr.PositionNumber = unit.UnitData.PositionNumber;
                // PositionNumber is 1-based, so position 3 maps to allyRoots[2].
                RectTransform pArent = allyRoots[unit.Attr.PositionNumber - 1];
                RectTransform root = unit.Card.transform as RectTransform;
                root.SetParent(pArent);
                root.localScale = scale;
                root.anchoredPosition = posZero;
                unit.Card.CardReverseRestore();
            }
        }
        #endregion
    }
}
