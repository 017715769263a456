/*
 * Chooses the auto-fight focus target for dungeon challenges. OnStart records the dungeon type and
 * the unit ids of the enemy boss and the upper and lower crystals, found by their formation show
 * types. OnFrame clears a dead focus and, during auto fight without takeover, fills an empty focus
 * from the saved per-dungeon priority setting. The result goes into the shared
 * BattleDataMgr.FocusTargetId, which the base class uses for the marker.
 */
namespace battle
{
    /// <summary>
    /// 副本挑战-集火处理
    /// </summary>
    public class DungeonFocusTargetHandler : FocusTargetHandler
    {
        private commdef.DUNGEON_TYPE mDungeonType;
        /// <summary>
        /// Each id stays 0 if no enemy has the matching show type; with several matches, the last
        /// one scanned wins.
        /// </summary>
        private int mBossUnitId;
        private int mUpperCrystalUnitId;
        private int mLowerCrystalUnitId;

        public DungeonFocusTargetHandler(Battle battle) : base(battle)
        {
        }

        protected override void OnStart()
        {
            var battle = DbcManager.GetDungeonBattle(Data.BattleDataMgr.Data.BattleId);
            mDungeonType = battle.dungeon_type;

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

                    switch (formationUnit.unit_show_type)
                    {
                        case garravex.UnitShowType.big_boss:
                            mBossUnitId = unitDataList[j].UnitId;
                            break;
                        case garravex.UnitShowType.upper_crystal:
                            mUpperCrystalUnitId = unitDataList[j].UnitId;
                            break;
                        case garravex.UnitShowType.lower_crystal:
                            mLowerCrystalUnitId = unitDataList[j].UnitId;
                            break;
                    }
                }
            }
        }

        private int GetFocusTargetId()
        {
            var data = GamePrefs.GetDungeonBossSetting(mDungeonType);
            if (data == null)
            {
                return 0;
            }

            // Ranks 1 to 3 are tried in order; each rank takes the boss, upper crystal or lower
            // crystal whose Sn equals it, if that unit is alive. For example, UpperCrystalSn 1,
            // LowerCrystalSn 2 and BossSn 3 target the upper crystal, then the lower one once it
            // dies, then the boss.
            for (int i = 1; i <= 3; i++)
            {
                if (data.BossSn == i)
                {
                    var boss = mBattle.GetUnit(mBossUnitId);
                    if (boss != null && !boss.IsDead)
                    {
                        return mBossUnitId;
                    }
                }
                else if (data.UpperCrystalSn == i)
                {
                    var upperCryatal = mBattle.GetUnit(mUpperCrystalUnitId);
                    if (upperCryatal != null && !upperCryatal.IsDead)
                    {
                        return mUpperCrystalUnitId;
                    }
                }
                else if (data.LowerCrystalSn == i)
                {
                    var lowerCryatal = mBattle.GetUnit(mLowerCrystalUnitId);
                    if (lowerCryatal != null && !lowerCryatal.IsDead)
                    {
                        return mLowerCrystalUnitId;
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
                // Only a unit that GetUnit finds and that is dead clears the focus; an id it
                // cannot resolve stays set.
                if (target != null && target.IsDead)
                {
                    Data.BattleDataMgr.FocusTargetId = 0;
                }
            }

            if (Data.BattleDataMgr.IsAutoFight)
            {
                // A non-zero focus is left alone, so a new target is picked only after the current
                // one is cleared.
                if (Data.BattleDataMgr.FocusTargetId == 0 && !Data.BattleDataMgr.IsTakeover)
                {
                    Data.BattleDataMgr.FocusTargetId = GetFocusTargetId();
                }
            }
        }
    }
}
