/*
 * Result records shown when a battle ends. BattleSettlement holds common loot totals plus
 * mode-specific parts: ArenaResult, GuildDuelResult with its two rounds, or WorldBossResult. The
 * world boss handler fills only WorldBossResult and leaves the arena and guild parts null, so a
 * reader checks which part is present.
 */
using System.Collections.Generic;

/// 公会攻城战战斗结束
public class GuildDuelResult {
	public string OpponentGuildName;		//对手公会名字
	public string RivalName;
	public DuelRoundResult Round1Result;
	public DuelRoundResult Round2Result;

	public class DuelRoundResult {
		public bool Win;
		public int BuildingHpLostRate;
		public int GuildPointReward;	//公会在本此战斗活得的战绩
		public int GuildPointExtra;		//额外战绩
	}
}

/// 竞技场战斗结束
public class ArenaResult {
	public string RivalName;
	public int RivalLevel;
	public int MyArenaPoint;
	public int RivalArenaPoint;
	public int ArenaPointWin;
	public int ArenaPointLose;
	public int GloryReward;
}

public class WorldBossResult {
	public commdef.WORLD_BOSS_EVALUATING ChestGrade;
	/// <summary>
	/// Null, not empty, when the battle produced no loot, as set by the world boss handler.
	/// </summary>
	public List<LootItem> ChestItems;
}

public class BattleSettlement {
	/// <summary>
	/// Fixed to BR_WIN by the world boss handler whatever the fight did.
	/// </summary>
	public commdef.BATTLE_RESULT Result;
	public bool ChapterPassReward; //章节通关副本奖励
	public int LootGold;
	public int LootDiamond;
	public int LootEnergy;		//副本剩余体力
	public int LootGlory;		//公会活动积分
	public int LootExp;			//升级时使用，主角得到的经验
	public LootChest LootChest;
	public ArenaResult ArenaResult;
	public GuildDuelResult GuildDuelResult;
	public WorldBossResult WorldBossResult;
}
