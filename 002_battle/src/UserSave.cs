/*
 * Data holder for unfinished in-app purchase transaction strings, card view state, last played
 * difficulty per chapter, formation lists for each game mode, battle speed and auto-fight
 * settings, and boss choices for dungeons. Every collection and nested setting starts null until
 * assigned, and TowerDifficulty is the only field with an explicit default.
 */
using System.Collections.Generic;
using UnityEngine;

public class UserSave
{
    /// IAPTransaction
    public List<string> UnfinishedIAPTransactionList;

    /// 专属召唤刷新时间(UTC)
    [DTJsonOptional]
    public long ExclusiveSummonRefreshedUtc;

    /// 卡片视图状态
    public CardView CardView;

    // 普通副本状态
    public Dictionary<int, commdef.DIFFICULTY> ChapterId2Difficulty;  //  <章节ID,难度>，记录每个章节的上次游玩难度，备注：不用发给服务器
    public List<int> ChapterFormationList;

    // 竞技场状态
    public List<int> ArenaFormationList;  // 竞技场编队

    // 地狱塔状态
    public commdef.TOWER_DIFFICULTY TowerDifficulty = commdef.TOWER_DIFFICULTY.TD_NORMAL;
    public List<int> TowerFormationList;

    // 材料副本状态
    public Dictionary<commdef.DUNGEON_TYPE, List<int>> DungeonType2FormationList;

    // 秘境状态
    public Dictionary<commdef.SECRET_TYPE, List<int>> SecretType2FormationList;

    // 公会活动状态
    public List<int> GuildBattleRound1FormationList;
    public List<int> GuildBattleRound2FormationList;

    // 战斗倍速设置
    public int BattleSpeedMultiplier;

    // 自动编队备份设置
    public bool BattleAutoFight;

    // 材料副本的boss设置
    public Dictionary<commdef.DUNGEON_TYPE, DungeonBossSetting> DungeonType2BossSetting;

    // 死亡副本的boss设置
    public DungeonDeathBossSetting DeathBossSetting;

    public class DungeonBossSetting
    {
        public int BossSn;
        public int UpperCrystalSn;
        public int LowerCrystalSn;
    }

    /// <summary>
    /// Held as one setting in DeathBossSetting, not in a per-type dictionary like
    /// DungeonBossSetting.
    /// </summary>
    public class DungeonDeathBossSetting
    {
        public int BossSn;
        public int SoulRestrictSn;
    }
}
