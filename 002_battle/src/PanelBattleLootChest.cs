/*
 * Reads the settled chest from the battle data in Awake, opens the one popup that matches its
 * contents, and closes itself when that popup closes. The checks run in order: card, rune
 * discovery, essence, other. When nothing usable is found, it logs an error and closes at once.
 */
using pb;
using garravex;
using UnityEngine;

public class PanelBattleLootChest : PanelNormal
{
	private PanelId mPanelId;

	void Awake()
	{
		LootChest lootChest = Data.BattleDataMgr.Settlement.LootChest;

		if (lootChest.Card != null && (lootChest.Card.CardTemplateId != 0 || lootChest.Card.RainbowCardStar != 0 || lootChest.Card.IsDemonCard))
		{
			PanelId panelId = PanelId.battle_loot_card;

			GameUI.Open(panelId, lootChest.Card);

			mPanelId = panelId;
		}
		else if (lootChest.Discovery != null)
		{
			if (lootChest.Discovery.LootRunes.Count == 1)
			{
				PanelId panelId = PanelId.battle_loot_rune;

				mPanelId = panelId;

				LootRune lootRune = lootChest.Discovery.LootRunes[0];

				GameUI.Open(panelId, lootRune);
			}
			else if (lootChest.Discovery.LootRunes.Count > 1)
			{
				// With several runes the discovery panel opens, but mPanelId is set to the
				// single-rune panel, so this panel closes when a battle_loot_rune panel closes,
				// not when the discovery panel does.
				mPanelId = PanelId.battle_loot_rune;

				GameUI.Open(PanelId.battle_loot_discovery, lootChest.Discovery);
			}
			else
			{
				Debugger.LogError("宝箱掉落符文，但没有数据");

				GameUI.Close(mDbcPanel.id);
			}
		}
		else if (lootChest.Essence != null)
		{
			PanelId panelId = PanelId.battle_loot_essence;

			mPanelId = panelId;

			GameUI.Open(panelId, lootChest.Essence);
		}
		else if (lootChest.Other != null)
		{
			PanelId panelId = PanelId.battle_loot_other;

			mPanelId = panelId;

			GameUI.Open(panelId, lootChest.Other);
		}
		else
		{
			Debugger.LogError("宝箱掉落数据全部无效");

			GameUI.Close(mDbcPanel.id);
		}

	}

	protected override void OnStart()
	{
		// The listener registered here compares every closed panel id with the one stored in
		// Awake.
		RegisterGlobalEvent<PanelId>(GameEvent.PanelClose, OnPanelClose);
	}

	private void OnPanelClose(PanelId panelId)
	{
		if (panelId == mPanelId)
		{
			GameUI.Close(mDbcPanel.id);
		}
	}
}
