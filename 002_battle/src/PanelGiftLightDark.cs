/*
 * Popup panel for the light-dark pay activity, built like the demon panel but without the card
 * split: every package item goes to one bar array. It locates the player's light_dark or
 * light_dark_submit activity, shows the sale window as local month and day, the remaining
 * purchases and the first valid gift, and hands the product to the purchase confirmation. OnStart
 * registers the pay-activity update handler and calls it once with null, so the same code builds
 * the first view and every later refresh. Missing activity or player data closes the panel.
 */
using System.Collections.Generic;
using pb;
using pb.activity;
using UnityEngine;
using UnityEngine.UI;

public class PanelGiftLightDark : PanelPopupLarge
{
	#region 自动属性

	public UnityEngine.UI.Text PanelName;
	public UnityEngine.UI.Text BuyInstruction;
	public UnityEngine.UI.Text RemainBuyTimes;

	public GameObject GiftInstructionContainer;
	public Text GiftInstruction1;
	public Text GiftInstruction2;
	public GiftItemBar[] GiftItemList;
	public Button BuyBtn;
	public Text BuyBtnName;
	public Button CloseBtn;

	#endregion


	/// <summary>
	/// Gift chosen by the last update; OnBuyClick opens the confirmation for its product.
	/// </summary>
	private garravex.PayActivity.Gift mDbcPayActivityGift;

	#region 系统函数

	protected override void OnPreStart()
	{
		var dbcPayActivity = GetDbcPayActivity();
		if (null == dbcPayActivity)
		{
			OnCloseClick();
			return;
		}

		PanelName.text = DbcManager.GetGlobalText(dbcPayActivity.name_lang_id);
		GiftInstruction1.text = DbcManager.GetUIText(garravex.UIText.text_gift_light_dark_instruction_1);
		GiftInstruction2.text = DbcManager.GetUIText(garravex.UIText.text_gift_light_dark_instruction_2);
	}

	protected override void OnStart()
	{
		RegisterProtocolEvent<S_PAY_ACTIVITY_UPDATE>(OPCODE.ACTIVITY_S_PAY_ACTIVITY_UPDATE,
			OnPayActivityUpdate);

		BuyBtn.onClick.AddListener(OnBuyClick);
		CloseBtn.onClick.AddListener(OnCloseClick);

		// Initial fill; the handler does not read msg.
		OnPayActivityUpdate(null);
	}

	#endregion


	#region 自定义函数

	private void OnPayActivityUpdate(S_PAY_ACTIVITY_UPDATE msg)
	{
		var dbcPayActivity = GetDbcPayActivity();
		if (null == dbcPayActivity)
		{
			OnCloseClick();
			return;
		}

		PayActivityInfo activityInfo;
		if (!Data.PlayerDataMgr.User.PayActivityId2Info.TryGetValue(dbcPayActivity.id, out activityInfo))
		{
			OnCloseClick();
			return;
		}

		// Converts Unix seconds to local time. ToLocalTime treats the unspecified-kind epoch as
		// UTC.
		System.DateTime openDateTime = new System.DateTime(1970, 1, 1)
			.AddSeconds(activityInfo.OpenUtc)
			.ToLocalTime();

		System.DateTime endDateTime = new System.DateTime(1970, 1, 1)
			.AddSeconds(activityInfo.EndUtc)
			.ToLocalTime();

		string openString = openDateTime.ToString("MM/dd");
		string endString = endDateTime.ToString("MM/dd");
		string instructionString = DbcManager.GetUIText(garravex.UIText.text_gift_buy_instruction);
		BuyInstruction.text = UIUtility.EncodeColor(140, 156, 172, $"{openString}-{endString} {instructionString}");

		int remainCount = GetCountRemaining(dbcPayActivity);
		RemainBuyTimes.text = $"{string.Format(DbcManager.GetUIText(garravex.UIText.text_xxx_buy_times_remaining), remainCount)}";

		List<garravex.PayActivity.Gift> giftList = common.Logic.GetPayActivityValidGift(dbcPayActivity);
		// Only the first valid gift is shown and sold, so at least one valid gift is expected.
		mDbcPayActivityGift = giftList[0];

		var dbcGiftPackage = DbcManager.GetGiftPackage(mDbcPayActivityGift.gift_id);
		List<garravex.GiftPackage.ItemInfo> packageItemList = common.Logic.GetPackageItem(dbcGiftPackage);
		SetPackageItem(packageItemList);

		BuyBtnName.text = common.Logic.GetIapPriceString(mDbcPayActivityGift.product_id);
	}

	/// <summary>
	/// Scans the player's activities and returns the first one, in enumeration order, whose
	/// configured type is light_dark or light_dark_submit. Every caller closes the panel when this
	/// returns null.
	/// </summary>
	private garravex.PayActivity GetDbcPayActivity()
	{
		foreach (var kv in Data.PlayerDataMgr.User.PayActivityId2Info)
		{
			var dbcPayActivity = DbcManager.GetPayActivity(kv.Key);
			if (dbcPayActivity.type == garravex.PayActivityType.light_dark
				|| dbcPayActivity.type == garravex.PayActivityType.light_dark_submit)
			{
				return dbcPayActivity;
			}
		}

		return null;
	}

	/// <summary>
	/// Activity-wide remainder: buy_limit_count minus the bought counts of all gifts. For example,
	/// limit 5 with one gift bought twice gives 3. Returns 0 without player data.
	/// </summary>
	private int GetCountRemaining(garravex.PayActivity dbcPayActivity)
	{
		PayActivityInfo activityInfo;
		if (!Data.PlayerDataMgr.User.PayActivityId2Info.TryGetValue(dbcPayActivity.id, out activityInfo))
		{
			return 0;
		}

		int countBoughtTotal = 0;
		foreach (var kv in activityInfo.Number2BoughtCount)
		{
			countBoughtTotal += kv.Value;
		}

		return dbcPayActivity.buy_limit_count - countBoughtTotal;
	}

	private void SetPackageItem(List<garravex.GiftPackage.ItemInfo> list)
	{
		// index tracks bars and listIndex tracks items. On an unknown type the bar is hidden and
		// index steps back so the next item lands on that bar, and any leftover bars are hidden.
		for (int index = 0, listIndex = 0; index < GiftItemList.Length; ++index, ++listIndex)
		{
			if (listIndex < list.Count)
			{
				GiftItemList[index].gameObject.SetActive(true);
				switch (list[listIndex].item_type)
				{
					case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_RESOURCE:
						GiftItemList[index].SetResource(list[listIndex].resource_type, list[listIndex].count);
						break;
					case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_MISC:
						GiftItemList[index].SetMiscItem(list[listIndex].misc_item_id, list[listIndex].count);
						break;
					case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_SCROLL:
						GiftItemList[index].SetScroll(list[listIndex].scroll_type, list[listIndex].count);
						break;
					case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_CARD_RAINBOW_2:
						GiftItemList[index].SetRainbowCard(2, list[listIndex].count);
						break;
					case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_CARD_RAINBOW_3:
						GiftItemList[index].SetRainbowCard(3, list[listIndex].count);
						break;
					case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_CARD_RAINBOW_4:
						GiftItemList[index].SetRainbowCard(4, list[listIndex].count);
						break;
					case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_CARD_DEMON:
						GiftItemList[index].SetDemonCard(list[listIndex].count);
						break;
					case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_CARD:
						GiftItemList[index].SetCard(list[listIndex].card_template_id, list[listIndex].count);
						break;
					default:
						Debugger.LogError("礼包物品类型未处理：" + list[listIndex].item_type);
						GiftItemList[index].gameObject.SetActive(false);
						--index;
						break;
				}
			}
			else
			{
				GiftItemList[index].gameObject.SetActive(false);
			}
		}
	}

	#endregion


	#region public

	private void OnBuyClick()
	{
		var dbcPayActivity = GetDbcPayActivity();
		if (null == dbcPayActivity)
		{
			OnCloseClick();
			return;
		}

		// Blocks the purchase when nothing remains and shows the no-buy-times alert instead.
		if (GetCountRemaining(dbcPayActivity) <= 0)
		{
			GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_shop_no_buy_times));
			return;
		}

		GameUI.Open(garravex.PanelId.iap_confirm, mDbcPayActivityGift.product_id);
	}

	private void OnCloseClick()
	{
		GameUI.Close(DbcPanel.id);
	}

	#endregion
}
