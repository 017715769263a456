/*
 * Shows, for one dungeon type, which cards were used most on a chosen basement, with two ranked
 * entries per scroll row. The basement dropdown starts at list index 4 and defaults to the
 * player's progress. Each OnTableShow requests usage data. The reply is rebuilt into a map from
 * battle id to a ranked CardUsedInfo list, and the list for mBattleId is displayed. Dropdown
 * changes switch mBattleId and resize from that cached map without sending a new request.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using common;
using commdef;
using pb;
using garravex;
using static Data;

/// <summary>
/// One ranked usage entry. Rank is the 1-based position in the server's list, and TotalCountUsed
/// repeats the battle's total in each entry.
/// </summary>
public class CardUsedInfo
{
	public int Rank;					// 排名
	public int TemplateId;				// 模板Id
	public int CountUsed;				// 使用次数
	public int TotalCountUsed;			// 总使用次数
}

public class TableDungeonCardUsed : PanelTable
{
	public ScrollRect PercentScroll;
	public UIGridLayoutGroup GridLayoutGroup;
	public UIDropdown BasementDropdown;
	public DUNGEON_TYPE DungeonType;
	Object mCellPrefab;
	ScrollOptimizer1 mScrollOptimizer;
	/// <summary>
	/// Selects which list in mBattleId2CardUsed the scroll rows read.
	/// </summary>
	int mBattleId;										// 战斗Id
	Dictionary<int, List<CardUsedInfo>> mBattleId2CardUsed = new Dictionary<int, List<CardUsedInfo>>();
	List<int> mBattleIdList = new List<int>();
	
	void Update()
	{
		if (mScrollOptimizer != null)
		{
			mScrollOptimizer.Update();
		}
	}

	protected override void OnStart()
	{
		RegisterProtocolEvent<pb.user.S_GET_CARD_USED>(pb.OPCODE.USER_S_GET_CARD_USED, OnGetCardUsed);
		BasementDropdown.onValueChanged.AddListener(OnBasementChanged);
		SetBasementDropdown();
		mCellPrefab = ResourceManager.Load("Prefab/City/Dungeon", "DungeonCardUsedBarContainer");
		// Created here but started only when the first usage reply arrives.
		mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
	}

	protected override void OnTableShow()
	{
		// Requests fresh usage data every time the table is shown.
		Session.SendMessage(OPCODE.USER_C_GET_CARD_USED, new pb.user.C_GET_CARD_USED { dungeon_type = DungeonType });
	}

	void OnGetCardUsed(pb.user.S_GET_CARD_USED msg)
	{
		common.Logic.CheckId((int)msg.dungeon_type);
		// Replies for another dungeon type are ignored by this table.
		if (msg.dungeon_type != DungeonType)
		{
			return;
		}
		// The map is rebuilt from scratch on each reply.
		mBattleId2CardUsed.Clear();
		for (int i = 0; i < msg.battle_card_used.Count; ++i)
		{
			common.Logic.CheckId(msg.battle_card_used[i].battle_id);
			List<CardUsedInfo> cardUsedList = new List<CardUsedInfo>();
			for (int j = 0; j < msg.battle_card_used[i].info.Count; ++j)
			{
				common.Logic.CheckId(msg.battle_card_used[i].info[j].card_template_id);
				cardUsedList.Add(new CardUsedInfo
				{
					Rank = j + 1,						// 排名
					TemplateId = msg.battle_card_used[i].info[j].card_template_id,			// 模板Id
					CountUsed = msg.battle_card_used[i].info[j].count,						// 使用次数	
					TotalCountUsed = msg.battle_card_used[i].total_card_count				// 总使用次数	
				});
			}
			// A battle id repeated within one reply would make Dictionary.Add throw.
			mBattleId2CardUsed.Add(msg.battle_card_used[i].battle_id, cardUsedList);
		}
		List<CardUsedInfo> cardUsedInfoList;
		if (mBattleId2CardUsed.TryGetValue(mBattleId, out cardUsedInfoList))
		{
			// An empty list gives 0 rows, otherwise Count/2+1 rows. For example, 5 entries give 3
			// rows.
			mScrollOptimizer.SetMaxCell(cardUsedInfoList.Count == 0 ? 0 : cardUsedInfoList.Count / 2 + 1);
		}
		else
		{
			mScrollOptimizer.SetMaxCell(0);
		}
		mScrollOptimizer.start = true;
		mScrollOptimizer.UpdateCell();
	}
	
	GameObject OnBuildCell(int index)
	{
		List<CardUsedInfo> cardUsedInfo;
		if (mBattleId2CardUsed.TryGetValue(mBattleId, out cardUsedInfo))
		{
			// Row 0 maps to entry 0 and row k to entry 2k-1. Indexes past the list create no cell.
			int actualIndex = index == 0 ? 0 : index * 2 - 1;
			if (actualIndex < cardUsedInfo.Count)
			{
				return UnityEngine.Object.Instantiate(mCellPrefab) as GameObject;
			}
		}
		return null;
	}
	
	void OnUpdateCell(int index, ScrollCell cell)
	{
		List<CardUsedInfo> cardUsedInfo;
		if (!mBattleId2CardUsed.TryGetValue(mBattleId, out cardUsedInfo))
		{
			return;
		}
		int actualIndex = index == 0 ? 0 : index * 2 - 1;
		if (actualIndex < cardUsedInfo.Count)
		{
			DungeonCardUsedBarContainer dungeonCardUsedBarContainer = cell as DungeonCardUsedBarContainer;
			// Each row gets its mapped entry and the next one, or null when there is no next
			// entry.
			dungeonCardUsedBarContainer.Refresh(cardUsedInfo[actualIndex], actualIndex + 1 < cardUsedInfo.Count ? cardUsedInfo[actualIndex + 1] : null);
		}
	}
	
	void SetBasementDropdown()
	{
		mBattleIdList.Clear();
		BasementDropdown.options.Clear();
		// Battles before index 4 are left out, and labels are i+1, so the first option reads "B5".
		int basement = 4;				// 从基础本数开始
		int pass = 0;
		DungeonProgress dungeonProgress;
		if (Data.PlayerDataMgr.User.DungeonType2Progress.TryGetValue(DungeonType, out dungeonProgress))
		{
			pass = dungeonProgress.Progress;
		}
		List<int> returnList = DbcManager.GetDungeonBattle(DungeonType);
		// Progress is clamped into [4, last index]. For example, progress 2 becomes 4, which is
		// option 0, and progress 7 is option 3.
		pass = Mathf.Clamp(pass, basement, returnList.Count - 1);
		mBattleId = returnList[pass];
		for (int i = basement; i < returnList.Count; ++i)
		{
			mBattleIdList.Add(returnList[i]);
			DungeonBattle dbcDungeonBattle = DbcManager.GetDungeonBattle(returnList[i]);
			List<Monster> dbcMonsterList = common.Logic.GetMonsterByPackId(dbcDungeonBattle.monster_pack_id);
			// The icon comes from the first monster in the battle's pack. SCH_ALONE cards get no
			// image.
			Monster dbcMonster = dbcMonsterList[0];
			Card dbcCard = DbcManager.GetCard(dbcMonster.template_id);
			UnityEngine.Sprite sp = null;
			if (dbcCard.school != commdef.SCHOOL.SCH_ALONE)
			{
				sp = common.Logic.LoadSprite("Prefab/Icon/Common", "card_school_icon_" + (int)(dbcCard.school));
			}
			UIDropdown.OptionData option = new UIDropdown.OptionData
			{
				image = sp,
				text = "B" + (i + 1)
			};
			BasementDropdown.options.Add(option);
		}
		// Lines up with the mBattleIdList index. If setting the value fires the listener added in
		// OnStart, OnBasementChanged finds mBattleId already equal and does nothing. This matters
		// because the optimizer is not created until later in OnStart.
		BasementDropdown.value = pass - basement;
		BasementDropdown.RefreshShownValue();
	}
	
	/// <summary>
	/// Uses only the cached reply. A battle missing from the map sets 0 rows without calling
	/// UpdateCell.
	/// </summary>
	void OnBasementChanged(int val)
	{
		if (mBattleId != mBattleIdList[val])
		{
			mBattleId = mBattleIdList[val];
			List<CardUsedInfo> cardUsedInfoList;
			if (mBattleId2CardUsed.TryGetValue(mBattleId, out cardUsedInfoList))
			{
				mScrollOptimizer.SetMaxCell(cardUsedInfoList.Count == 0 ? 0 : cardUsedInfoList.Count / 2 + 1);
				mScrollOptimizer.UpdateCell();
			}
			else
			{
				mScrollOptimizer.SetMaxCell(0);
			}
		}
	}
}
