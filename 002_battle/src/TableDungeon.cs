/*
 * Shows one dungeon type's basement list as a scroll of bars, one per battle id from
 * DbcManager.GetDungeonBattle, and scrolls toward the player's progress. OnStart loads the ids and
 * the bar prefab for the type, then creates the scroll optimizer and a ScrollMover. Update drives
 * the optimizer, and LateUpdate advances the mover. Each OnTableShow resizes and refreshes the
 * cells, resets the content to the top and starts the scroll. Clicking a bar closes every panel
 * and opens the dungeon formation for that battle id.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using commdef;
using garravex;
using pb;
using static Data;

public class TableDungeon : PanelTable
{
	public ScrollRect BasementScroll;
	public UIGridLayoutGroup GridLayoutGroup;
	public DUNGEON_TYPE DungeonType;
	Object mCellPrefab;
	ScrollMover mScrollMover;
	List<int> mBattleIdList;
	ScrollOptimizer1 mScrollOptimizer;
	
	void Update()
	{
		if (mScrollOptimizer != null)
		{
			mScrollOptimizer.Update();
		}
	}

	void LateUpdate()
	{
		if (mScrollMover != null)
		{
			mScrollMover.FrameProcess();
		}
	}
	
	protected override void OnStart()
	{
		mBattleIdList = DbcManager.GetDungeonBattle(DungeonType);
		mCellPrefab = GetDungeonBarPrefab(DungeonType);
		mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
		mScrollOptimizer.start = true;
		mScrollMover = new ScrollMover(BasementScroll.content, BasementScroll.elasticity, true);
	}

	protected override void OnTableShow()
	{
		mScrollOptimizer.SetMaxCell(mBattleIdList.Count);
		mScrollOptimizer.UpdateCell();
		StartScroll();
	}
	
	GameObject OnBuildCell(int index)
	{
		return index < mBattleIdList.Count ? UnityEngine.Object.Instantiate(mCellPrefab) as GameObject : null;
	}
	
	void OnUpdateCell(int index, ScrollCell cell)
	{
		DungeonProgress dungeonProgress;
		PlayerDataMgr.User.DungeonType2Progress.TryGetValue(DungeonType, out dungeonProgress);
		if (index < mBattleIdList.Count)
		{
			DungeonBar dungeonBar = cell as DungeonBar;
			dungeonBar.Refresh(index, mBattleIdList[index], dungeonProgress.Progress);
			// The callback is reassigned on every refresh because the optimizer reuses cells
			// across indexes.
			dungeonBar.ClickCallback = OnBattleClick;
		}
	}
	
	/// <summary>
	/// Resets the content to y = 0, then computes a target from the row stride, which is cell
	/// height plus spacing.
	/// </summary>
	void StartScroll()
	{
		Vector2 anchoredPosition = BasementScroll.content.anchoredPosition;
		anchoredPosition.y = 0f;
		BasementScroll.content.anchoredPosition = anchoredPosition;

		DungeonProgress dungeonProgress;
		PlayerDataMgr.User.DungeonType2Progress.TryGetValue(DungeonType, out dungeonProgress);
		RectTransform rectTransform = BasementScroll.viewport;
		float height = rectTransform.rect.height;
		Vector2 pos = anchoredPosition;
		// While unpassed rows remain, the target puts the row after the last passed one at the
		// bottom of the viewport, clamped at 0. For example, progress 5, stride 110 and viewport
		// 400 give 6*110-400 = 260.
		if (dungeonProgress.Progress + 1 < mBattleIdList.Count)
		{
			pos.y = (dungeonProgress.Progress + 1) * (GridLayoutGroup.cellSize.y + GridLayoutGroup.spacing.y) - height;
			if (pos.y < 0f)
			{
				pos.y = 0f;
			}
		}
		else
		{
			// Otherwise the target scrolls to the end of the list without the trailing spacing.
			// For example, 10 rows give 10*110-400-10 = 690.
			pos.y = mBattleIdList.Count * (GridLayoutGroup.cellSize.y + GridLayoutGroup.spacing.y) - height - GridLayoutGroup.spacing.y;
		}

		// If the target equals the reset position, the mover is stopped rather than started.
		if (pos == anchoredPosition)
		{
			mScrollMover.Stop();
		}
		else
		{
			mScrollMover.Start(pos);
		}
	}
	
	Object GetDungeonBarPrefab(DUNGEON_TYPE type)
	{
		// Each dungeon type has its own bar prefab. An unlisted type is logged and yields null.
		switch (type)
		{
			case DUNGEON_TYPE.D_GIANT:
				return ResourceManager.Load("Prefab/City/Dungeon", "DungeonGiantBar");
			case DUNGEON_TYPE.D_DRAGON:
				return ResourceManager.Load("Prefab/City/Dungeon", "DungeonDragonBar");
			case DUNGEON_TYPE.D_DEATH:
				return ResourceManager.Load("Prefab/City/Dungeon", "DungeonDeathBar");
			case DUNGEON_TYPE.D_MAGIC:
				return ResourceManager.Load("Prefab/City/Dungeon", "DungeonMagicBar");
			case DUNGEON_TYPE.D_FIRE:
				return ResourceManager.Load("Prefab/City/Dungeon", "DungeonFireBar");
			case DUNGEON_TYPE.D_WATER:
				return ResourceManager.Load("Prefab/City/Dungeon", "DungeonWaterBar");
			case DUNGEON_TYPE.D_WOOD:
				return ResourceManager.Load("Prefab/City/Dungeon", "DungeonWoodBar");
			case DUNGEON_TYPE.D_LIGHT:
				return ResourceManager.Load("Prefab/City/Dungeon", "DungeonLightBar");
			case DUNGEON_TYPE.D_DARK:
				return ResourceManager.Load("Prefab/City/Dungeon", "DungeonDarkBar");
			default:
				Debugger.LogError("地下城类型未处理：" + type);
				return null;
		}
	}
	
	void OnBattleClick(int battleId)
	{
		// All panels are closed before the formation panel opens with the chosen battle id.
		GameUI.CloseAll();
		GameUI.Open(PanelId.dungeon_formation, battleId);
	}
}
