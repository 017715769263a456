/*
 * Popup for a single dropped rune that offers to sell it or pick it up. A rune already marked sold
 * shows only OK; otherwise sell and pick-up are shown and OK is hidden. The Sold flag on the
 * LootRune given at open decides which layout appears.
 */
using pb;
using garravex;
using System;
using UnityEngine;
using UnityEngine.UI;

public class PanelBattleLootRune : PanelPopupLarge
{
	public RuneDetail LootRuneDetail;

	public Text RuneSetEffectDesc;
	public Text SellPrice;

	public Button SellBtn;
	public Text SellBtnName;

	public Button PickUpBtn;
	public Text PickUpBtnName;

	public Button OkBtn;
	public Text OkBtnName;

	private LootRune mLootRune;

	protected override void OnPreStart()
	{
		SellBtnName.text = DbcManager.GetUIText(UIText.btn_sell);
		PickUpBtnName.text = DbcManager.GetUIText(UIText.btn_pick_up);
		OkBtnName.text = DbcManager.GetUIText(UITextTitle.btn_ok);

		InvokeArgs<LootRune>(OnOpen);
	}

	protected override void OnStart()
	{
		SellBtn.onClick.AddListener(OnSellClick);
		PickUpBtn.onClick.AddListener(OnPickUpClick);
		OkBtn.onClick.AddListener(OnOkClick);
	}

	private void OnOpen(LootRune lootRune)
	{
		mLootRune = lootRune;

		LootRuneDetail.Refresh(lootRune.RuneInfo.Data);
		RuneSetEffectDesc.text = common.Logic.GetRuneDescWithColon(lootRune.RuneInfo.Data.Type);
		// The price shown is the one carried in the loot data, and it is the value the sell
		// request is based on.
		SellPrice.text = lootRune.RuneInfo.Price.ToString();

		if (lootRune.Sold)
		{
			SellBtn.gameObject.SetActive(false);
			PickUpBtn.gameObject.SetActive(false);

			OkBtn.gameObject.SetActive(true);
		}
		else
		{
			SellBtn.gameObject.SetActive(true);
			PickUpBtn.gameObject.SetActive(true);

			OkBtn.gameObject.SetActive(false);
		}
	}

	private void OnSellClick()
	{
		// The flag is set and the panel closes straight away; no reply is awaited.
		mLootRune.Sold = true;

		Session.SendMessage<pb.rune.C_SELL>(OPCODE.RUNE_C_SELL, new pb.rune.C_SELL
			{
				rune_id = mLootRune.RuneInfo.Id
			});

		SeManager.Play(Data.PlayerDataMgr.Config.SeComSell);

		GameUI.Close(mDbcPanel.id);
	}

	private void OnPickUpClick()
	{
		// Picking up sends no request and only closes the panel.
		GameUI.Close(mDbcPanel.id);
	}

	private void OnOkClick()
	{
		GameUI.Close(mDbcPanel.id);
	}
}
