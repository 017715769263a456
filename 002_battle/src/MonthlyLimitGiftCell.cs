/*
 * Shows one gift of the monthly-limit pay activity in a scroll list and starts its purchase.
 * Refresh picks which package to show: the first-buy package when the player has not yet bought
 * this gift and one is configured, otherwise the normal package. It then takes the diamond entry
 * out of the item list for the diamond label and lays the remaining items onto the bars. The gift
 * is kept in a field so the buy button, wired in Start, can later check the activity's remaining
 * purchases and open the purchase confirmation for the gift's product.
 */
using System;
using System.Collections.Generic;
using pb;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MonthlyLimitGiftCell : ScrollCell
{
	#region 自动属性

	public Image GiftIcon;
	public Text GainDiamond;
	public GiftItemBar[] GiftItemList;
	public GameObject GiftInstructionContainer;
	public Text GiftInstruction1;
	public Text GiftInstruction2;
	public Button BuyBtn;
	public Text BuyBtnName;

	#endregion


	/// <summary>
	/// Gift passed to the last Refresh; OnBuyClick reads its product id, so Refresh must run before
	/// a click.
	/// </summary>
	private garravex.PayActivity.Gift mDbcPayActivityGift;


	#region 系统函数

	private void Start()
	{
		GiftInstruction1.text = DbcManager.GetUIText(garravex.UIText.text_first_buy);
		// This fixed legend-scroll line is visible only when Refresh shows the instruction
		// container for a first-buy package.
		GiftInstruction2.text = DbcManager.GetUIText(garravex.UIText.text_gift_legend_scroll) + "x1";

		BuyBtn.onClick.AddListener(OnBuyClick);
	}

	#endregion


	#region 自定义函数

	/// <summary>
	/// True only when the player has data for the activity and has bought this gift's number zero
	/// times, with a missing entry counting as 0. With no activity data at all it returns false, so
	/// Refresh falls back to the normal package.
	/// </summary>
	private bool IsFirstBuy(int activityId, garravex.PayActivity.Gift dbcPayActivityGift)
	{
		PayActivityInfo activityInfo;
		if (!Data.PlayerDataMgr.User.PayActivityId2Info.TryGetValue(activityId, out activityInfo))
		{
			return false;
		}

		int count = 0;
		activityInfo.Number2BoughtCount.TryGetValue(dbcPayActivityGift.number, out count);
		return count <= 0;
	}

	/// <summary>
	/// Removes and returns the first diamond resource entry, so the caller's list no longer holds
	/// it and SetPackageItem does not draw it as a bar. Returns null when there is none and leaves
	/// the list unchanged.
	/// </summary>
	private garravex.GiftPackage.ItemInfo GetPackageDiamondItem(List<garravex.GiftPackage.ItemInfo> list)
	{
		for (int index = 0; index < list.Count; ++index)
		{
			if (list[index].item_type == commdef.GIFT_ITEM_TYPE.GIFT_ITEM_RESOURCE
				&& list[index].resource_type == commdef.GAME_RESOURCE_TYPE.GR_DIAMOND)
			{
				var item = list[index];
				list.RemoveAt(index);
				return item;
			}
		}

		return null;
	}

	private void SetPackageItem(List<garravex.GiftPackage.ItemInfo> list)
	{
		// index walks the bars and listIndex walks the items. An unhandled type hides the bar and
		// steps index back, so the next item reuses that bar. For example, with 3 bars and
		// [resource, unknown, scroll], bar 0 gets the resource, bar 1 gets the scroll and bar 2 is
		// hidden.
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

	/// <summary>
	/// Remaining purchases for the whole activity: the configured limit minus the bought counts of
	/// all its gifts, summed. For example, limit 3 with counts {1: 1, 2: 1} gives 1. With no
	/// activity data it returns 0, which OnBuyClick treats as none left.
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

	#endregion


	#region public

	public void Refresh(garravex.PayActivity.Gift dbcPayActivityGift)
	{
		mDbcPayActivityGift = dbcPayActivityGift;

		garravex.GiftPackage dbcGiftPackage;
		List<garravex.GiftPackage.ItemInfo> packageItemList;
		var dbcPayActivity = DbcManager.GetPayActivity(garravex.PayActivityType.monthly_limit);
		if (IsFirstBuy(dbcPayActivity.id, mDbcPayActivityGift))
		{
			if (mDbcPayActivityGift.first_buy_gift_id == 0)
			{
				GiftInstructionContainer.SetActive(false);

				dbcGiftPackage = DbcManager.GetGiftPackage(mDbcPayActivityGift.gift_id);
				packageItemList = common.Logic.GetPackageItem(dbcGiftPackage);
			}
			else
			{
				GiftInstructionContainer.SetActive(true);

				dbcGiftPackage = DbcManager.GetGiftPackage(mDbcPayActivityGift.first_buy_gift_id);
				packageItemList = common.Logic.GetPackageItem(dbcGiftPackage);
				// Drops only the first legend-scroll entry from the first-buy package. The
				// instruction container, now visible, shows that scroll instead.
				for (int i = 0; i < packageItemList.Count; ++i)
				{
					if (packageItemList[i].item_type == commdef.GIFT_ITEM_TYPE.GIFT_ITEM_SCROLL
						&& packageItemList[i].scroll_type == commdef.SCROLL_TYPE.SCROLL_LEGEND)
					{
						packageItemList.RemoveAt(i);
						break;
					}
				}
			}
		}
		else
		{
			GiftInstructionContainer.SetActive(false);

			dbcGiftPackage = DbcManager.GetGiftPackage(mDbcPayActivityGift.gift_id);
			packageItemList = common.Logic.GetPackageItem(dbcGiftPackage);
		}

		GiftIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", dbcGiftPackage.icon);
		GiftIcon.SetNativeSize();

		// Must run before SetPackageItem because it removes the diamond entry from
		// packageItemList.
		var item = GetPackageDiamondItem(packageItemList);
		GainDiamond.text = null == item ? "+0" : ("+" + item.count);

		SetPackageItem(packageItemList);

		BuyBtnName.text = common.Logic.GetIapPriceString(mDbcPayActivityGift.product_id);
	}


	private void OnBuyClick()
	{
		var dbcPayActivity = DbcManager.GetPayActivity(garravex.PayActivityType.monthly_limit);
		if (GetCountRemaining(dbcPayActivity) <= 0)
		{
			GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_shop_no_buy_times));
			return;
		}

		GameUI.Open(garravex.PanelId.iap_confirm, mDbcPayActivityGift.product_id);
	}

	#endregion
}
