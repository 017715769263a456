/*
 * Popup for a dropped essence. It shows the name, icon and description of the dropped level from
 * the essence table. Then it fills the essence slots with the player's owned count for each level,
 * highest level first.
 */
using pb;
using garravex;
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PanelBattleLootEssence : PanelPopupLarge
{
	public Text LootName;
	public Image LootIcon;
	public Text LootCount;
	public Text Description;
	public Text OwnCountText;

	public EssenceSlot[] EssenceSlots;

	public Button OkBtn;
	public Text OkBtnName;

	protected override void OnPreStart()
	{
		OwnCountText.text = DbcManager.GetUIText(UIText.text_own_count);
		OkBtnName.text = DbcManager.GetUIText(UITextTitle.btn_ok);

		InvokeArgs<LootEssence>(OnOpen);
	}

	protected override void OnStart()
	{
		OkBtn.onClick.AddListener(OnOkClick);
	}

	private void OnOpen(LootEssence lootEssence)
	{
		EssenceDesc essenceDesc = DbcManager.GetEssenceDesc(lootEssence.Type);

		// Levels are one-based against name_info, so level 1 reads entry 0.
		EssenceDesc.NameInfo nameInfo = essenceDesc.name_info[(int)lootEssence.Level - 1];

		LootName.text = DbcManager.GetGlobalText(nameInfo.name_lang_id);
		LootIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", nameInfo.icon);
		LootIcon.SetNativeSize();

		LootCount.text = "x" + lootEssence.Count;

		Description.text = DbcManager.GetGlobalText(essenceDesc.desc_lang_id);

		Dictionary<commdef.ESSENCE_LEVEL, int> level2Count;
		if (!Data.PlayerDataMgr.User.AwakenMaterialType2Count.TryGetValue(lootEssence.Type, out level2Count))
		{
			// A type the player has never owned gets an empty map, so every slot shows a count of
			// 0.
			level2Count = new Dictionary<commdef.ESSENCE_LEVEL, int>();
		}

		// The level counts down from EL_MAX and decrements before use, so slot 0 shows EL_MAX
		// minus one. The loop stops when the level reaches zero or the slots run out. A level with
		// no entry reads as 0.
		commdef.ESSENCE_LEVEL level = commdef.ESSENCE_LEVEL.EL_MAX;

		for (int i = 0; i < EssenceSlots.Length; ++i)
		{
			if (level <= 0)
				break;

			--level;

			int count;
			level2Count.TryGetValue(level, out count);

			EssenceSlots[i].Refresh(lootEssence.Type, level, count);
		}

	}

	private void OnOkClick()
	{
		GameUI.Close(mDbcPanel.id);
	}
}
