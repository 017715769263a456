/*
 * Plain data holders for guild battle members: role flags and remaining fights per member, and a
 * log row that is either a title carrying an enemy guild name or one duel record.
 */
using UnityEngine;
using UnityEngine.UI;
using pb;
using commdef;
using garravex;
using static Data;

public class GuildBattleMemberInfo
{
	public long Id;
	public bool IsDefensePlaced;
	public bool IsDefenser;
	public bool IsAttacker;
	public int RemainFightTimes;
}

public class GuildBattleMemberLog
{
	public class MemberDuelLog
	{
		public int MemberLevel;
		public string MemberName;
		public int EnemyLevel;
		public string EnemyName;
		public BATTLE_RESULT DuelResult;
		public long FightUtc;
	}

	public bool IsTitle;
	public string EnemyGuildName;
	public MemberDuelLog DuelLog;
}
