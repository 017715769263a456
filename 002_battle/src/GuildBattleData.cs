/*
 * Plain data holders for guild battles. GuildBattleData bundles the battle state in
 * GuildBattleInfo with three GuildHistoryRank snapshots, an auto-enroll flag and a weekly settle
 * time. GuildBattleInfo nests a FightInfo whose list holds the GuildBattleBuildingInfo records of
 * the current fight.
 */
using System.Collections.Generic;

public class GuildHistoryRank
{
	public commdef.GUILD_LEVEL GuildLevel;

	public int Rank;

	public int RankRate;

	public int GuildScore;

	public int AttackVictoryCount;

	public int TotalAttackCount;

	public int DefenseVictoryCount;

	public int TotalDefenseCount;
}

public class GuildBattleBuildingInfo
{
	public GuildBattleBuildingState State;

	public long UserId;

	public string UserName;

	public int UserLevel;

	public commdef.ARENA_LEVEL UserArenaLevel;

	public int ExtraGuildPointReward;

	public int HpRate;

	public bool BeingAttackedByOther;

	public bool AttackedBySelf;

	public bool LeftFromBattle;
}

public class GuildBattleInfo
{
	public class FightInfo
	{
		public bool SelfJoinedFight;

		public int SelfRemainFightTimes;

		public long EnemyGuildId;

		public string EnemyGuildName;

		public int EnemyGuildScore;

		public List<GuildBattleBuildingInfo> BattleBuildingInfoList = new List<GuildBattleBuildingInfo>();

		public int HpRateVictory;

		public int HpRateCurrent;

		public long StartUtc;

		public long EndUtc;
	}

	public bool IsEnrolled;

	public GuildBattleState State;

	public long SettleExpiredUtc;

	public long EnrollExpiredUtc;

	public int BattleChance;

	public long NextBattleChanceUtc;

	public int BaseDefenser;

	/// <summary>
	/// This is created with its owner, as are the building list and the three rank objects, so
	/// readers reach them without null checks until something replaces them.
	/// </summary>
	public GuildBattleInfo.FightInfo CurrentFight = new GuildBattleInfo.FightInfo();
}

public class GuildBattleData
{
	public GuildBattleInfo BattleInfo = new GuildBattleInfo();

	public GuildHistoryRank CurrentRank = new GuildHistoryRank();

	public GuildHistoryRank LastWeekRank = new GuildHistoryRank();

	public GuildHistoryRank HighestRank = new GuildHistoryRank();

	public bool AutoEnroll;

	public long WeeklySettleEndUtc;
}
