/*
 * Shows the world boss chest from the battle settlement: its grade icon and grade, plus a
 * scrolling grid of chest items. ScrollOptimizer1 creates and refills cells on demand through
 * OnBuildCell and OnUpdateCell. Update drives it each frame once OnStart has created it; before
 * that, the null check skips it.
 */
using pb;
using garravex;
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PanelBattleLootWorldBossChest : PanelPopupLarge
{
	public Text PanelName;
	public Image ChestIcon;
	public WorldBossChestGrade ChestGrade;
	public Text ChestRewardText;

	public ScrollRect ChestItemScroll;
	public UIGridLayoutGroup GridLayoutGroup;

	public Button OkBtn;
	public Text OkBtnName;

	private UnityEngine.Object mCellPrefab;
	private List<LootItem> mChestItems;

	private ScrollOptimizer1 mScrollOptimizer;
	void Update()
	{
		if (mScrollOptimizer != null)
			mScrollOptimizer.Update();
	}

	protected override void OnPreStart()
	{
		PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);
		ChestRewardText.text = DbcManager.GetUIText(UIText.text_chest_reward);
		OkBtnName.text = DbcManager.GetUIText(UITextTitle.btn_ok);

		WorldBossLoot worldBossLoot = DbcManager.GetWorldBossLoot(Data.BattleDataMgr.Settlement.WorldBossResult.ChestGrade);

		ChestIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", worldBossLoot.icon);
		ChestGrade.Refresh(Data.BattleDataMgr.Settlement.WorldBossResult.ChestGrade);
	}

	protected override void OnStart()
	{
		// Every rune sell reply refreshes the visible cells from mChestItems.
		RegisterProtocolEvent<pb.rune.S_SELL>(global::pb.OPCODE.RUNE_S_SELL, OnSellRune);

		OkBtn.onClick.AddListener(OnOkClick);

		mChestItems = Data.BattleDataMgr.Settlement.WorldBossResult.ChestItems;
		mCellPrefab = ResourceManager.Load("Prefab/Battle/Main", "WorldBossLootSlot");

		mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
		// The cell count is set once from the item list as it stands here.
		mScrollOptimizer.SetMaxCell(mChestItems.Count);
		mScrollOptimizer.start = true;
	}

	private void OnSellRune(pb.rune.S_SELL msg)
	{
		mScrollOptimizer.UpdateCell();
	}

	private GameObject OnBuildCell(int index)
	{
		// Indices beyond the item list get no cell, and OnUpdateCell ignores them in the same way.
		return index < mChestItems.Count ? UnityEngine.Object.Instantiate(mCellPrefab) as GameObject : null;
	}

	private void OnUpdateCell(int index, ScrollCell cell)
	{
		if (index < mChestItems.Count)
		{
			// Cells are assumed to carry a WorldBossLootSlot, since the result of the cast is used
			// without a check.
			WorldBossLootSlot worldBossLootSlot = cell as WorldBossLootSlot;

			worldBossLootSlot.Refresh(mChestItems[index]);
		}
	}

	private void OnOkClick()
	{
		GameUI.Close(mDbcPanel.id);
	}
}
