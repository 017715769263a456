/*
 * Labels the button from the guild button id and opens the guild panel on click.
 */
using garravex;
using System.Collections.Generic;
using UnityEngine.Events;
using pb;
using commdef;

public class GuildButton : MainButton
{
	protected override void OnStart()
	{
		MainBtn.onClick.AddListener(OnButtonClick);
	}

	protected override MainButtonId GetButtonId()
	{
		return MainButtonId.guild;
	}

	private void OnButtonClick()
	{
		GameUI.Open(PanelId.guild);
	}

	/// <summary>
	/// Builds a loot discovery with index 1 selected from at most two of the player's runes, taken
	/// in dictionary enumeration order across rune types. With no runes, the list is empty.
	/// </summary>
	private LootDiscovery BuildLootDiscovery()
	{
		List<LootRune> lootRuneList = new List<LootRune>();
		int runeCount = 0;
		foreach (KeyValuePair<RUNE_TYPE, Dictionary<int, RuneInfo>> runeTypeIdInfo in Data.PlayerDataMgr.User.RuneType2RuneInfoList)
		{
			foreach (KeyValuePair<int, RuneInfo> runeIdInfo in runeTypeIdInfo.Value)
			{
				if (runeCount >= 2)
				{
					break;
				}
				lootRuneList.Add(new LootRune
				{
					FromDiscovery = true,
					RuneInfo = runeIdInfo.Value,
				});
				runeCount += 1;
			}
		}
		return new LootDiscovery
		{
			IndexSelected = 1,
			LootRunes = lootRuneList,
		};
	}
}
