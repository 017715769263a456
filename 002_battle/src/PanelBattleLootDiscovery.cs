/*
 * Lays out one rune cell per dropped rune in a horizontal row centred on CellParent. It then runs
 * a sequence of DiscoveryProcedure objects over these cells, starting with
 * DiscoveryProcedurePrepare. Update forwards each frame to the current procedure. Each procedure
 * gets this panel, with the loot, the cells and the public SwitchProcedure for moving on.
 */
using pb;
using garravex;
using System;
using UnityEngine;
using System.Collections.Generic;

public class PanelBattleLootDiscovery : PanelPopupLarge
{
	public RectTransform CellParent;
	public int CellWidth;
	public int CellSpace;

	private LootDiscovery mLootDiscovery;
	public LootDiscovery LootDiscovery
	{
		get { return mLootDiscovery; }
	}

	private List<RuneDiscoveryCell> mDiscoveryCells = new List<RuneDiscoveryCell>();
	public List<RuneDiscoveryCell> DiscoveryCells
	{
		get { return mDiscoveryCells; }
	}

	private DiscoveryProcedure mCurrentProcedure;

	void Update()
	{
		if (mCurrentProcedure != null)
			mCurrentProcedure.Update();
	}

	protected override void OnPreStart()
	{
	}

	protected override void OnStart()
	{
		// Zero values left in the inspector fall back to a 210 width and a 15 gap.
		if (CellWidth == 0)
			CellWidth = 210;
		if (CellSpace == 0)
			CellSpace = 15;

		InvokeArgs<LootDiscovery>(OnOpen);
	}

	private void OnOpen(LootDiscovery lootDiscovery)
	{
		mLootDiscovery = lootDiscovery;

		BuildCells(lootDiscovery);

		SwitchProcedure(new DiscoveryProcedurePrepare(this));
	}

	private void BuildCells(LootDiscovery lootDiscovery)
	{
		Vector2 pos = Vector2.zero;

		UnityEngine.Object RuneDiscoveryCellPrefab = ResourceManager.Load("Prefab/Battle/Main", "RuneDiscoveryCell");

		int cellCount = lootDiscovery.LootRunes.Count;

		for (int i = 0; i < cellCount; ++i)
		{
			GameObject cellObj = UnityEngine.Object.Instantiate(RuneDiscoveryCellPrefab) as GameObject;

			RectTransform rectTrans = cellObj.transform as RectTransform;
			rectTrans.SetParent(CellParent);
			rectTrans.localScale = Vector3.one;

			// Positions are centred on zero. With 3 cells, width 210 and gap 15, the step is 225
			// and x is -225, 0, 225; with 2 cells x is -112.5 and 112.5.
			pos.x = (CellWidth + CellSpace) * (i - (cellCount - 1) * 0.5f);
			rectTrans.anchoredPosition = pos;

			RuneDiscoveryCell runeDiscoveryCell = cellObj.GetComponent<RuneDiscoveryCell>();

			// The cell whose index equals IndexSelected is refreshed as selected.
			runeDiscoveryCell.Refresh(lootDiscovery.LootRunes[i], lootDiscovery.IndexSelected == i);

			mDiscoveryCells.Add(runeDiscoveryCell);
		}
	}

	/// <summary>
	/// Ends the old procedure before starting the new one; passing null stops all per-frame
	/// procedure work.
	/// </summary>
	public void SwitchProcedure(DiscoveryProcedure procedure)
	{
		if (mCurrentProcedure != null)
		{
			mCurrentProcedure.End();
		}

		mCurrentProcedure = procedure;

		if (mCurrentProcedure != null)
		{
			mCurrentProcedure.Start();
		}
	}
}
