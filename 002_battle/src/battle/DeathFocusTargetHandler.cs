/*
 * Chooses the auto-fight focus target for the death-chamber stage. OnStart finds the enemy boss by
 * its formation show type. Each frame, OnFrame clears a focus that is missing, allied or dead,
 * then, during auto fight without takeover, picks a new one from the saved boss setting. The
 * chosen id goes into the shared BattleDataMgr.FocusTargetId, which the base class reads to place
 * the marker.
 */
namespace battle
{
    /// <summary>
    /// 始祖地宫-死亡之间-集火处理
    /// </summary>
    public class DeathFocusTargetHandler : FocusTargetHandler
    {
        /// <summary>
        /// Set once in OnStart; stays 0 when no enemy in any stage list has a big_boss show type.
        /// </summary>
        private int mBossUnitId;

        public DeathFocusTargetHandler(Battle battle) : base(battle)
        {
        }

        protected override void OnStart()
        {
            mBossUnitId = GetBossUnitId();
        }

        /// <summary>
        /// Returns the first non-ally unit id, across all stage lists in order, whose formation
        /// slot at its position number is marked big_boss, or 0 if there is none.
        /// </summary>
        private int GetBossUnitId()
        {
            var formation = DbcManager.GetBattleFormation(Data.BattleDataMgr.EnemyFormationType);

            for (int index = 0; index < Data.BattleDataMgr.Data.StageUnitDataList.Count; index++)
            {
                var unitDataList = Data.BattleDataMgr.Data.StageUnitDataList[index];
                for (int j = 0; j < unitDataList.Count; j++)
                {
                    if (unitDataList[j].IsAlly)
                    {
                        continue;
                    }

                    var formationUnit = common.Logic.GetFormationUnitInfoByPositionNumber(formation, unitDataList[j].PositionNumber);

                    if (formationUnit.unit_show_type == garravex.UnitShowType.big_boss)
                    {
                        return unitDataList[j].UnitId;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Returns the id of the first living puppet in the battle's unit list, or 0.
        /// </summary>
        private int GetSoulRestrictId()
        {
            for (int index = 0; index < mBattle.UnitList.Count; index++)
            {
                var unit = mBattle.UnitList[index];
                if (unit.IsPuppet && !unit.IsDead)
                {
                    return unit.UnitData.UnitId;
                }
            }
            return 0;
        }

        private int GetFocusTargetId()
        {
            var data = GamePrefs.GetDeathBossSetting();
            if (data == null)
            {
                return 0;
            }

            // Tries ranks 1 and 2 in order: the rank equal to BossSn targets the boss if it is
            // alive, and the rank equal to SoulRestrictSn targets the first living puppet. For
            // example, BossSn 2 with SoulRestrictSn 1 tries puppets first and falls back to the
            // boss.
            for (int i = 1; i <= 2; i++)
            {
                if (data.BossSn == i)
                {
                    var boss = mBattle.GetUnit(mBossUnitId);
                    if (boss != null && !boss.IsDead)
                    {
                        return mBossUnitId;
                    }
                }
                else if (data.SoulRestrictSn == i)
                {
                    for (int index = 0; index < mBattle.UnitList.Count; index++)
                    {
                        var unit = mBattle.UnitList[index];
                        if (unit.IsPuppet && !unit.IsDead)
                        {
                            return unit.UnitData.UnitId;
                        }
                    }
                }
            }

            return 0;
        }

        protected override void OnFrame()
        {
            if (Data.BattleDataMgr.FocusTargetId != 0)
            {
                var target = mBattle.GetUnit(Data.BattleDataMgr.FocusTargetId);
                // A focus on a unit that GetUnit cannot find is cleared, as is a focus
                // on an ally.
                if (target == null || target.IsAlly || target.IsDead)
                {
                    Data.BattleDataMgr.FocusTargetId = 0;
                }
            }

            if (Data.BattleDataMgr.IsAutoFight)
            {
                if (!Data.BattleDataMgr.IsTakeover)
                {
                    if (Data.BattleDataMgr.FocusTargetId == 0)
                    {
                        Data.BattleDataMgr.FocusTargetId = GetFocusTargetId();
                    }
                    else if (mBossUnitId == Data.BattleDataMgr.FocusTargetId)
                    {
                        var data = GamePrefs.GetDeathBossSetting();
                        if (data != null && data.SoulRestrictSn == 1)
                        {
                            var soulRestrictId = GetSoulRestrictId();
                            if (soulRestrictId != 0)
                            {
                                Data.BattleDataMgr.FocusTargetId = soulRestrictId;
                            }
                        }
                    }
                }
            }
        }
    }
}
