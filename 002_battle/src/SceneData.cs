/*
 * Holds the client-side model of the player and a table that maps request opcodes to response
 * opcodes. OpcodeData.Init builds that table once by pairing names, and after that
 * GetResponseOpcode looks up replies by the request's value. The many small classes are field-only
 * records nested into UserData. PlayerDataManager owns UserData together with chat and
 * guild-battle data, login fields and the server clock offset. New replaces the per-user parts,
 * and GetUtcNow turns the offset into server time in seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using pb;

public static class OpcodeData
{
	/// <summary>
	/// Indexed by the integer value of a request opcode; it stays null until Init runs.
	/// </summary>
	private static OPCODE[] mResponseOpcode;

	public static OPCODE GetResponseOpcode(OPCODE requestOpcode)
	{
		// Init must run first. A request with no paired reply yields NONE, and a value outside 0
		// to 1000 throws IndexOutOfRangeException.
		return OpcodeData.mResponseOpcode[(int)requestOpcode];
	}

	public static void Init()
	{
		// Sized for opcode values 0 to 1000; any slot that matches no enum value keeps
		// default(OPCODE).
		OpcodeData.mResponseOpcode = new OPCODE[1001];
		Dictionary<string, OPCODE> name2Opcode = OpcodeData.GetName2Opcode();
		string opcodeName = string.Empty;
		string responseName = string.Empty;
		// Enum.GetValues lists every member, so each defined opcode slot is written at least once.
		foreach (OPCODE opcode in (OPCODE[])Enum.GetValues(typeof(OPCODE)))
		{
			// Each enum value defaults to NONE first, so unmatched requests read back as having no
			// reply.
			OpcodeData.mResponseOpcode[(int)opcode] = OPCODE.NONE;
			opcodeName = Enum.GetName(typeof(OPCODE), opcode);
			// IndexOf equal to 0 means the name starts with LOGIN_; those opcodes are skipped and
			// keep NONE.
			if (opcodeName.IndexOf("LOGIN_", 0) != 0)
			{
				if (opcodeName.Contains("_C_"))
				{
					// Pairing is by name only: FOO_C_BAR matches FOO_S_BAR if such a member
					// exists. Replace swaps every _C_ in the name, not just the first.
					responseName = opcodeName.Replace("_C_", "_S_");
					OPCODE opcode2;
					if (name2Opcode.TryGetValue(responseName, out opcode2))
					{
						OpcodeData.mResponseOpcode[(int)opcode] = opcode2;
					}
				}
			}
		}
	}

	/// <summary>
	/// Maps each enum member's name to its value. Add throws if a name comes up twice, which is
	/// what GetName does for members that share one value.
	/// </summary>
	private static Dictionary<string, OPCODE> GetName2Opcode()
	{
		Dictionary<string, OPCODE> dictionary = new Dictionary<string, OPCODE>();
		string opcodeName = string.Empty;
		OPCODE opcode = OPCODE.NONE;
		Type typeFromHandle = typeof(OPCODE);
		OPCODE[] array = (OPCODE[])Enum.GetValues(typeFromHandle);
		for (int i = 0; i < array.Length; i++)
		{
			opcode = array[i];
			opcodeName = Enum.GetName(typeFromHandle, opcode);
			dictionary.Add(opcodeName, opcode);
		}
		return dictionary;
	}
}

public class ServerMaintainInfo
{
	public long StartUtc;

	public int DurationSecond;
}

public class WorldBossInfo
{
	public class HistoryRank
	{
		public commdef.WORLD_BOSS_LEVEL WorldBossLevel;

		public int Damage;

		public int Rank;

		public int TotalCount;
	}

	public commdef.WORLD_BOSS_STATE State;

	public long StartUtc;

	public long EndUtc;

	public long SettleExpiredUtc;

	public long PrepareExpiredUtc;

	public int RemainChallengeCount;

	/// <summary>
	/// The three rank snapshots are built with their owner, so they start with zeroed fields rather
	/// than as null.
	/// </summary>
	public WorldBossInfo.HistoryRank CurrentRank = new WorldBossInfo.HistoryRank();

	public WorldBossInfo.HistoryRank LastRank = new WorldBossInfo.HistoryRank();

	public WorldBossInfo.HistoryRank HighestRank = new WorldBossInfo.HistoryRank();
}

public class GuildInfo
{
	public class MemberInfo
	{
		public long Id;

		public string Name;

		public int Level;

		public commdef.GUILD_POSITION Position;

		public int ArenaScore;

		public commdef.ARENA_LEVEL ArenaLevel;

		public bool IsOnline;

		public long RecentLoginUtc;
	}

	public class ApplicationInfo
	{
		public long Id;

		public string Name;

		public int Level;

		public int ArenaScore;

		public commdef.ARENA_LEVEL ArenaLevel;

		public bool IsOnline;

		public long RecentLoginUtc;
	}

	public long Id;

	public string Name;

	public commdef.GUILD_LEVEL Level;

	public int Score;

	public string Introduction;

	public string Notice;

	/// <summary>
	/// Applicants and members are kept in separate dictionaries, each keyed by a long user id.
	/// </summary>
	public Dictionary<long, GuildInfo.ApplicationInfo> UserId2ApplicationInfo = new Dictionary<long, GuildInfo.ApplicationInfo>();

	public Dictionary<long, GuildInfo.MemberInfo> UserId2MemberInfo = new Dictionary<long, GuildInfo.MemberInfo>();

	public List<FormationInfo> DefenseFormationRound1 = new List<FormationInfo>();

	public List<FormationInfo> DefenseFormationRound2 = new List<FormationInfo>();
}

public class NewbieInfo
{
	public int NewbieGroupId;

	public int NewbieStepId;
}

public class FunctionOpenInfo
{
	public bool IsArenaOpened;

	public bool IsDungeonOpened;

	public bool IsTowerOpened;

	public bool IsWorldBossOpened;

	public List<int> OpenedChapterIdList = new List<int>();
}

public class FreeMark
{
	public bool IsRuneRemoveFree;

	public bool IsDungeonFree;

	public bool IsTowerFree;
}

public class GameActivityInfo
{
	public class SubactivityInfo
	{
		public commdef.GAME_ACTIVITY_TYPE Type;

		public long ExpiredUtc;
	}

	public long OpenUtc;

	public int CardTemplateId;

	public GameActivityInfo.SubactivityInfo Subactivity;
}

public class PayActivityInfo
{
	public long OpenUtc;

	public long EndUtc;

	/// <summary>
	/// Unlike most collections here, this one starts null and must be assigned before use.
	/// </summary>
	public Dictionary<int, int> Number2BoughtCount;
}

public class SecretInfo
{
	public int CardTemplateId;

	public long ExpiredUtc;
}

public class DailyQuestInfo
{
	public int Id;

	public bool IsCompleted;

	public int CurrentValue;

	public int RequiredValue;

	public long ExpiredUtc;
}

public class EvolveRewardInfo
{
	public class RewardInfo
	{
		public bool SignedIn;

		public int CardTemplateId;

		public int Star;

		public bool Awakened;

		public int Day;

		public long ExpiredUtc;
	}

	public List<EvolveRewardInfo.RewardInfo> RewardInfoList = new List<EvolveRewardInfo.RewardInfo>();
}

public class ScrollInfo
{
	public commdef.SCROLL_TYPE Type;

	public int Count;
}

public class MagicShopGoods
{
	public commdef.MAGIC_SHOP_GOODS Type;

	public int Price;

	public int CardTemplateId;

	public ScrollInfo Scroll;

	public RuneData Rune;
}

public class MagicShopCellInfo
{
	public commdef.MAGIC_SHOP_STATE State;

	public MagicShopGoods Goods;
}

public class MagicShopInfo
{
	public long RefreshUtc;

	/// <summary>
	/// Keyed by slot id; each cell pairs a state with the goods shown in it.
	/// </summary>
	public Dictionary<int, MagicShopCellInfo> SlotId2ShopCellInfo = new Dictionary<int, MagicShopCellInfo>();
}

public class ShopBuyLimitInfo
{
	public int BoughtTimes;

	public long RefreshUtc;
}

public class SignInInfo
{
	public bool SignedIn;

	public int Day;

	public long ResetUtc;
}

public class WeeklyGuildBattleRewardInfo
{
	public commdef.GUILD_LEVEL Level;

	public int SummonStoneReward;

	public int ContributionRate;
}

public class TowerInfo
{
	public class TowerProgress
	{
		public int Progress;

		public int MonsterPackIndex;
	}

	public long ResetUtc;

	/// <summary>
	/// One progress record per difficulty; the dictionary starts empty.
	/// </summary>
	public Dictionary<commdef.TOWER_DIFFICULTY, TowerInfo.TowerProgress> Difficulty2Progress = new Dictionary<commdef.TOWER_DIFFICULTY, TowerInfo.TowerProgress>();
}

public class FormationInfo
{
	public bool IsAid;

	public int PositionNumber;

	public int CardId;

	public long AidId;
}

public class ArenaInfo
{
	public class HistoryRank
	{
		public commdef.ARENA_LEVEL ArenaLevel;

		public int Rank;

		public int ArenaScore;

		public int DuelVictoryCount;

		public int TotalDuelCount;

		public int DefenseVictoryCount;

		public int TotalDefenseCount;
	}

	public class DuelPlayer
	{
		public long Id;

		public string Name;

		public int Level;

		public int ArenaPoint;

		public bool IsDefeated;
	}

	public class NpcInfo
	{
		public int BattleId;

		public long RefreshUtc;

		public bool Ready;

		public bool Locked;
	}

	public long NextRankRefreshUtc;

	public long WeeklySettleEndUtc;

	public ArenaInfo.HistoryRank CurrentRank = new ArenaInfo.HistoryRank();

	public ArenaInfo.HistoryRank LastWeekRank = new ArenaInfo.HistoryRank();

	public ArenaInfo.HistoryRank HighestRank = new ArenaInfo.HistoryRank();

	public List<FormationInfo> DefenseFormation = new List<FormationInfo>();

	/// <summary>
	/// NPC records are keyed by an int id; DefenseFormation and the three rank snapshots above
	/// start allocated.
	/// </summary>
	public Dictionary<int, ArenaInfo.NpcInfo> NpcId2Info = new Dictionary<int, ArenaInfo.NpcInfo>();
}

public class DungeonProgress
{
	public int Progress;

	public long ExpiredUtc;
}

public class ChapterProgress
{
	public commdef.DIFFICULTY Difficulty;

	public int Progress;
}

public class RuneData
{
	public class Attr
	{
		public commdef.ATTR_TYPE Type;

		public int Value;
	}

	public int Star;

	public int Level;

	public commdef.RUNE_TYPE Type;

	public commdef.RUNE_SLOT SlotId;

	public commdef.RUNE_QUALITY Quality;

	public commdef.RUNE_PREFIX PrefixType;

	public RuneData.Attr MainAttr;

	/// <summary>
	/// Starts null, like MainAttr, until something assigns it.
	/// </summary>
	public List<RuneData.Attr> ExtraAttrList;
}

public class RuneInfo
{
	public int Id;

	public int Price;

	public RuneData Data;
}

public class SpellInfo
{
	public int Id;

	public int Level;
}

public class CardInfo
{
	/// <summary>
	/// A struct, so BaseAttr and ExtraAttr are copied on assignment; changing a copy leaves the
	/// card's own values unchanged.
	/// </summary>
	public struct Attr
	{
		public int Hp;

		public int Attack;

		public int Defense;

		public int Speed;

		public int CritRate;

		public int CritDamage;

		public int Resistance;

		public int Accuracy;

		public int MagicFindRate;
	}

	public int Id;

	public int TemplateId;

	public int Star;

	public bool Awakened;

	public int Level;

	public int Exp;

	public bool Locked;

	public CardInfo.Attr BaseAttr;

	public CardInfo.Attr ExtraAttr;

	public int Spell1Level;

	public int Spell2Level;

	public int Spell3Level;

	/// <summary>
	/// Starts null; each rune slot maps to at most one RuneInfo.
	/// </summary>
	public Dictionary<commdef.RUNE_SLOT, RuneInfo> RuneSlotId2RuneInfo;
}

public class CollectionInfo
{
	public bool Unawakened;

	public bool Awakened;
}

public class StoneSummonInfo
{
	public long ExpiredUtc;

	public List<int> CardTemplateIdList;
}

public class AidCardInfo
{
	public bool IsUsed;

	public long AidId;

	public string AidName;

	public int AidLevel;

	public CardInfo AidCard;
}

public class UserData
{
	public struct Attr
	{
		public int LastLevel;

		public int Level;

		public int Exp;

		public int Diamond;

		public int Gold;

		public int Energy;

		public int MaxEnergy;

		public long NextEnergyUtc;

		public int Ticket;

		public int MaxTicket;

		public long NextTicketUtc;

		public int Glory;

		public int GuildPoint;

		public int FriendPoint;

		public int RunePrefixStone;

		public int MainCardId;

		public int BagCapacity;

		public int StorageCapacity;
	}

	public bool IsGM;

	public ServerMaintainInfo ServerMaintainInfo;

	public long Id;

	public string Name;

	/// <summary>
	/// A struct field: edits must go through User.BaseAttr directly, because reading it into a
	/// local gives a copy.
	/// </summary>
	public UserData.Attr BaseAttr = default(UserData.Attr);

	public int MailGiftCount;

	public bool NewMailGift;

	public bool NewMailNotice;

	public NewbieInfo Newbie = new NewbieInfo();

	public FunctionOpenInfo FunctionOpenInfo = new FunctionOpenInfo();

	public FreeMark FreeMark = new FreeMark();

	/// <summary>
	/// Bag and storage cards are kept in two separate dictionaries, both keyed by an int card id.
	/// </summary>
	public Dictionary<int, CardInfo> CardId2BagCardInfo = new Dictionary<int, CardInfo>();

	public Dictionary<int, CardInfo> CardId2StorageCardInfo = new Dictionary<int, CardInfo>();

	public Dictionary<int, CollectionInfo> CardTemplateId2CollectionInfo = new Dictionary<int, CollectionInfo>();

	/// <summary>
	/// A two-level lookup: first by rune type, then by an int key inside each type.
	/// </summary>
	public Dictionary<commdef.RUNE_TYPE, Dictionary<int, RuneInfo>> RuneType2RuneInfoList = new Dictionary<commdef.RUNE_TYPE, Dictionary<int, RuneInfo>>();

	public Dictionary<int, bool> CardId2New = new Dictionary<int, bool>();

	public Dictionary<int, bool> RuneId2New = new Dictionary<int, bool>();

	public Dictionary<commdef.SCROLL_TYPE, int> ScrollType2Count = new Dictionary<commdef.SCROLL_TYPE, int>();

	public Dictionary<int, int> CardTemplateId2PieceCount = new Dictionary<int, int>();

	public List<StoneSummonInfo> StoneSummonList = new List<StoneSummonInfo>();

	public Dictionary<int, int> CardTemplateId2SecretTicketCount = new Dictionary<int, int>();

	/// <summary>
	/// Counts are nested, first by material type and then by essence level.
	/// </summary>
	public Dictionary<commdef.AWAKEN_MATERIAL, Dictionary<commdef.ESSENCE_LEVEL, int>> AwakenMaterialType2Count = new Dictionary<commdef.AWAKEN_MATERIAL, Dictionary<commdef.ESSENCE_LEVEL, int>>();

	public MagicShopInfo MagicShopInfo = new MagicShopInfo();

	public Dictionary<int, ShopBuyLimitInfo> SlotId2GloryShopBuyLimitInfo = new Dictionary<int, ShopBuyLimitInfo>();

	public Dictionary<int, int> GloryTechId2Level = new Dictionary<int, int>();

	public Dictionary<int, ShopBuyLimitInfo> SlotId2PayShopBuyLimitInfo = new Dictionary<int, ShopBuyLimitInfo>();

	public Dictionary<int, ShopBuyLimitInfo> SlotId2GuildShopBuyLimitInfo = new Dictionary<int, ShopBuyLimitInfo>();

	public Dictionary<int, int> GuildTechId2Level = new Dictionary<int, int>();

	public bool MagicShopRefresh;

	public Dictionary<int, DailyQuestInfo> QuestId2DailyQuest = new Dictionary<int, DailyQuestInfo>();

	public Dictionary<int, AchievementInfo> AchievementId2Achievement = new Dictionary<int, AchievementInfo>();

	public Dictionary<commdef.EVOLVE_CATEGORY, EvolveRewardInfo> EvolveCategory2RewardInfo = new Dictionary<commdef.EVOLVE_CATEGORY, EvolveRewardInfo>();

	public Dictionary<int, GameActivityInfo> GameActivityId2Info = new Dictionary<int, GameActivityInfo>();

	public Dictionary<int, PayActivityInfo> PayActivityId2Info = new Dictionary<int, PayActivityInfo>();

	public long AccountResetExpiredUtc;

	public long DoubleExpExpiredUtc;

	/// <summary>
	/// SignIn, ServerMaintainInfo and WeeklyGuildBattleRewardInfo start null, unlike the
	/// preallocated members around them.
	/// </summary>
	public SignInInfo SignIn;

	public Dictionary<int, ChapterProgress> ChapterId2Progress = new Dictionary<int, ChapterProgress>();

	/// <summary>
	/// Best times are keyed by battle id; CardTemplateId2SecretBestTime nests one more int-keyed
	/// level under each card template.
	/// </summary>
	public Dictionary<int, int> ChapterBattleId2BestTime = new Dictionary<int, int>();

	public Dictionary<commdef.DUNGEON_TYPE, DungeonProgress> DungeonType2Progress = new Dictionary<commdef.DUNGEON_TYPE, DungeonProgress>();

	public Dictionary<int, int> DungeonBattleId2BestTime = new Dictionary<int, int>();

	public Dictionary<int, Dictionary<int, int>> CardTemplateId2SecretBestTime = new Dictionary<int, Dictionary<int, int>>();

	public List<SecretInfo> SecretInfoList = new List<SecretInfo>();

	public ArenaInfo ArenaInfo = new ArenaInfo();

	public TowerInfo TowerInfo = new TowerInfo();

	public commdef.ARENA_LEVEL WeeklyArenaRewardLevel;

	public GuildInfo GuildInfo = new GuildInfo();

	public WorldBossInfo WorldBossInfo = new WorldBossInfo();

	public commdef.WORLD_BOSS_LEVEL WorldBossRewardLevel;

	public WeeklyGuildBattleRewardInfo WeeklyGuildBattleRewardInfo;

	public Dictionary<long, AidCardInfo> UserId2AidCard = new Dictionary<long, AidCardInfo>();
}

public class PlayerDataManager
{
	public LoginType LoginType;

	public string Account;

	public string Password;

	public string AccessToken;

	public long AuthSessionUtc;

	public string AuthSessionSig;

	public bool IsNewUser;

	public bool IsResettingGame;

	/// <summary>
	/// ServerUtc and ClientUtc are used only as a pair: GetUtcNow shifts the device clock by their
	/// difference.
	/// </summary>
	public long ServerUtc;

	public long ClientUtc;

	public CommonConfig Config = new CommonConfig();

	public UserData User = new UserData();

	public ChatData Chat = new ChatData();

	public GuildBattleData GuildBattle = new GuildBattleData();

	/// <summary>
	/// Adds the server-minus-client offset in seconds to the device UTC clock, subtracts the 1970
	/// epoch in ticks, and divides by 10,000,000 ticks per second. Example: a device at 1,000 s
	/// past the epoch, with ServerUtc 5,000 and ClientUtc 4,990, gives 1,010. The integer division
	/// drops any fraction of a second.
	/// </summary>
	public long GetUtcNow()
	{
		return (DateTime.UtcNow.AddSeconds((double)(this.ServerUtc - this.ClientUtc)).Ticks - DateTime.Parse("1970-01-01 00:00:00").Ticks) / 10000000L;
	}

	/// <summary>
	/// Zeroes the clock offset and replaces the user, chat and guild-battle data with fresh
	/// objects. Login fields, IsNewUser and Config stay as they were, and references to the old
	/// objects held elsewhere still point at those old objects.
	/// </summary>
	public void New()
	{
		this.ServerUtc = 0L;
		this.ClientUtc = 0L;
		this.User = new UserData();
		this.Chat = new ChatData();
		this.GuildBattle = new GuildBattleData();
	}
}
