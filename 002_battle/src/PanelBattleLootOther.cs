/*
 * Popup for a miscellaneous drop: gold, diamond, energy, a summon scroll, card pieces or a secret
 * ticket. OnOpen first hides every optional widget. It then shows only the widgets for the first
 * kind present, checked in that order. It fills the name, count, description and, for some kinds,
 * the owned count. The three resource kinds share RefreshGameResource, which reads the resource
 * table.
 */
using pb;
using garravex;
using System;
using UnityEngine;
using UnityEngine.UI;

public class PanelBattleLootOther : PanelPopupLarge
{
	public Text LootName;
	public CardPieceSlot LootCardPiece;
	public SecretTicketSlot LootSecretTicket;
	public Image LootIcon;
	public Text LootCount;
	public Text Description;
	public Text OwnCountText;
	public Text OwnCount;

	public Button OkBtn;
	public Text OkBtnName;

	protected override void OnPreStart()
	{
		OwnCountText.text = DbcManager.GetUIText(UIText.text_own_count);
		OkBtnName.text = DbcManager.GetUIText(UITextTitle.btn_ok);

		InvokeArgs<LootOther>(OnOpen);
	}

	protected override void OnStart()
	{
		OkBtn.onClick.AddListener(OnOkClick);
	}

	private void OnOpen(LootOther lootOther)
	{
		// Hiding everything first means each branch only switches on its own widgets, and a drop
		// with nothing set leaves them all hidden.
		LootCardPiece.gameObject.SetActive(false);
		LootSecretTicket.gameObject.SetActive(false);
		LootIcon.gameObject.SetActive(false);

		// The owned-count row is shown and hidden through OwnCount's parent object, not the text
		// itself.
		OwnCount.transform.parent.gameObject.SetActive(false);

		// Only the first positive amount is shown, so a drop carrying both gold and diamond
		// displays gold alone.
		if (lootOther.Gold > 0)
		{
			LootIcon.gameObject.SetActive(true);

			RefreshGameResource(commdef.GAME_RESOURCE_TYPE.GR_GOLD, lootOther.Gold);
		}
		else if (lootOther.Diamond > 0)
		{
			LootIcon.gameObject.SetActive(true);

			RefreshGameResource(commdef.GAME_RESOURCE_TYPE.GR_DIAMOND, lootOther.Diamond);
		}
		else if (lootOther.Energy > 0)
		{
			LootIcon.gameObject.SetActive(true);

			RefreshGameResource(commdef.GAME_RESOURCE_TYPE.GR_ENERGY, lootOther.Energy);
		}
		else if (lootOther.Scroll != null)
		{
			Summon summon = DbcManager.GetSummon(lootOther.Scroll.Type);

			LootName.text = DbcManager.GetGlobalText(summon.name_lang_id);
			LootCount.text = "x" + lootOther.Scroll.Count;

			switch (lootOther.Scroll.Type)
			{
			// This scroll type is drawn through the card piece slot with no template id; every
			// other scroll type uses its summon icon.
			case commdef.SCROLL_TYPE.SCROLL_PIECE_IFRIT:
				LootCardPiece.gameObject.SetActive(true);
				LootCardPiece.Refresh(lootOther.Scroll.Type, 0, true);
				break;

			default:
				LootIcon.gameObject.SetActive(true);
				LootIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", summon.icon);
				LootIcon.SetNativeSize();
				break;
			}

			Description.text = DbcManager.GetGlobalText(summon.desc_lang_id);

			// The owned/needed row appears only for scrolls needing more than one to summon; for
			// example, 3 owned of 5 needed reads 3/5, and a missing entry counts as 0.
			if (summon.need_count > 1)
			{
				OwnCount.transform.parent.gameObject.SetActive(true);

				int count;
				Data.PlayerDataMgr.User.ScrollType2Count.TryGetValue(lootOther.Scroll.Type, out count);

				OwnCount.text = string.Format("{0}/{1}", count, summon.need_count);
			}
		}
		else if (lootOther.CardPiece != null)
		{
			LootCardPiece.gameObject.SetActive(true);

			OwnCount.transform.parent.gameObject.SetActive(true);

			Card card = DbcManager.GetCard(lootOther.CardPiece.TemplateId);
			LootName.text = DbcManager.GetUIText(UIText.text_card_piece_colon) + DbcManager.GetGlobalText(card.name_lang_id);

			LootCardPiece.Refresh(commdef.SCROLL_TYPE.SCROLL_TYPE_NONE, lootOther.CardPiece.TemplateId, true);
			LootCount.text = "x" + lootOther.CardPiece.Count;
			Description.text = string.Format(DbcManager.GetUIText(UIText.text_collect_piece_can_summon_xxx), 
				DbcManager.GetGlobalText(card.name_lang_id));

			int count;
			Data.PlayerDataMgr.User.CardTemplateId2PieceCount.TryGetValue(lootOther.CardPiece.TemplateId, out count);
		
			// The number of pieces needed comes from the card's born star, not from the card's own
			// id.
			var summonPiece = DbcManager.GetSummonPiece(card.born_star);
			OwnCount.text = string.Format("{0}/{1}", count, summonPiece.count_need);
		}
		else if (lootOther.SecretTicketTemplateId > 0)
		{
			LootSecretTicket.gameObject.SetActive(true);

			OwnCount.transform.parent.gameObject.SetActive(true);

			Card card = DbcManager.GetCard(lootOther.SecretTicketTemplateId);
			LootName.text = DbcManager.GetUIText(UIText.text_secret_ticket) + DbcManager.GetGlobalText(card.name_lang_id);

			LootSecretTicket.Refresh(lootOther.SecretTicketTemplateId, card.born_star);
			// The count is fixed at x1, and the owned figure is shown alone without a target,
			// unlike card pieces.
			LootCount.text = "x1";
			Description.text = DbcManager.GetUIText(UIText.text_secret_ticket_instruction);

			int count;
			Data.PlayerDataMgr.User.CardTemplateId2SecretTicketCount.TryGetValue(lootOther.SecretTicketTemplateId, out count);

			OwnCount.text = count.ToString();
		}
		else
		{
			Debugger.Log("战斗掉落其他类数据全部无效");
		}
	}

	private void RefreshGameResource(commdef.GAME_RESOURCE_TYPE type, int count)
	{
		GameResource gameResource = DbcManager.GetGameResource(type);

		LootName.text = DbcManager.GetGlobalText(gameResource.name_lang_id);
		LootIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", gameResource.icon_big);
		LootIcon.SetNativeSize();
		// Resources use a plus sign, while the other kinds use an x before the count.
		LootCount.text = "+" + count;
		Description.text = DbcManager.GetGlobalText(gameResource.desc_lang_id);
	}

	private void OnOkClick()
	{
		GameUI.Close(mDbcPanel.id);
	}
}
