/*
 * Shows one gift of a pay activity passed in by the caller and opens its purchase confirmation.
 * Refresh loads the gift's package and removes its first daily-diamond item to fill the duration,
 * per-day and total labels. It then lays the remaining items onto the bars. The instruction area
 * appears only for the newbie activity type. Whether the buy button or the bought mask appears
 * depends on how often this one gift has been bought against the activity's limit, and the stored
 * gift supplies the product id when the button is clicked.
 */
using System.Collections.Generic;
using pb;
using UnityEngine;
using UnityEngine.UI;

public class NewbieGiftCell : MonoBehaviour
{
    #region 自动属性

    public Image GiftIcon;
    public Text TimeRemaining;
    public Text OriginalPrice;

    public GiftItemBar[] GiftItemList;

    [Space]
    public GameObject InstructionContainer;
    public Text DiamondEveryday;
    public Text DiamondTotal;
    public Text GiftInstruction1;
    public Text GiftInstruction2;

    [Space]
    public GameObject BoughtMask;
    public Button BuyBtn;
    public Text BuyBtnName;

    #endregion

    /// <summary>
    /// Set by Refresh; OnBuyClick uses its product id.
    /// </summary>
    private garravex.PayActivity.Gift mDbcPayActivityGift;


    #region 系统函数

    private void Start()
    {
        GiftInstruction2.text = DbcManager.GetUIText(garravex.UIText.text_pay_everyday_login);

        BuyBtn.onClick.AddListener(OnBuyClick);
    }

    #endregion


    #region 自定义函数

    /// <summary>
    /// Bought count for this gift's number alone. It is 0 when the player has no data for the
    /// activity or no entry for the number.
    /// </summary>
    private int GetBoughtCount(int activityId, garravex.PayActivity.Gift dbcPayActivityGift)
    {
        int count = 0;

        PayActivityInfo activityInfo;
        if (Data.PlayerDataMgr.User.PayActivityId2Info.TryGetValue(activityId, out activityInfo))
        {
            activityInfo.Number2BoughtCount.TryGetValue(dbcPayActivityGift.number, out count);
        }

        return count;
    }

    /// <summary>
    /// Finds the first misc item whose configured misc type is daily diamond, removes it from the
    /// list and returns it, so it appears in the diamond labels rather than as a bar. Returning
    /// null leaves the list as it was.
    /// </summary>
    private garravex.GiftPackage.ItemInfo GetPackageDiamondDailyItem(List<garravex.GiftPackage.ItemInfo> list)
    {
        for (int index = 0; index < list.Count; ++index)
        {
            if (list[index].item_type == commdef.GIFT_ITEM_TYPE.GIFT_ITEM_MISC)
            {
                var dbcMiscItem = DbcManager.GetMiscItem(list[index].misc_item_id);
                if (dbcMiscItem.type == commdef.MISC_ITEM_TYPE.MSI_DIAMOND_DAILY)
                {
                    var item = list[index];
                    list.RemoveAt(index);
                    return item;
                }
            }
        }

        return null;
    }

    private void SetPackageItem(List<garravex.GiftPackage.ItemInfo> list)
    {
        // An unhandled item type hides the current bar and decrements index, so the next item
        // fills the same bar. Bars left over after the list runs out are hidden. Scrolls use
        // SetScrollWithStar here, unlike the other gift views.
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
                        GiftItemList[index].SetScrollWithStar(list[listIndex].scroll_type, list[listIndex].count);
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

    public void Refresh(garravex.PayActivity dbcPayActivity, garravex.PayActivity.Gift dbcPayActivityGift)
    {
        mDbcPayActivityGift = dbcPayActivityGift;

        // 标题区
        InstructionContainer.SetActive(garravex.PayActivityType.newbie == dbcPayActivity.type);

        // 礼包图标
        var dbcGiftPackage = DbcManager.GetGiftPackage(mDbcPayActivityGift.gift_id);
        GiftIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", dbcGiftPackage.icon);
        GiftIcon.SetNativeSize();

        // iap 原价
        OriginalPrice.text = common.Logic.GetIapOriginalPriceString(mDbcPayActivityGift.product_id);

        // 钻石
        List<garravex.GiftPackage.ItemInfo> packageItemList = common.Logic.GetPackageItem(dbcGiftPackage);
        // Removes the daily-diamond item before SetPackageItem runs, so it is not also drawn as a
        // bar. When no such item exists, all three diamond texts are hidden.
        var item = GetPackageDiamondDailyItem(packageItemList);
        if (null == item)
        {
            GiftInstruction1.gameObject.SetActive(false);
            DiamondEveryday.gameObject.SetActive(false);
            DiamondTotal.gameObject.SetActive(false);
        }
        else
        {
            var dbcMiscItem = DbcManager.GetMiscItem(item.misc_item_id);
            GiftInstruction1.gameObject.SetActive(true);
            GiftInstruction1.text =
                string.Format(DbcManager.GetUIText(garravex.UIText.text_within_xxx_days),
                    dbcMiscItem.diamond_duration_daily);

            DiamondEveryday.gameObject.SetActive(true);
            DiamondEveryday.text = "x" + dbcMiscItem.diamond_daily;

            DiamondTotal.gameObject.SetActive(true);
            // The total is the daily amount times the number of days. For example, 50 per day over
            // 30 days shows 1500, while the per-day label shows x50.
            DiamondTotal.text = (dbcMiscItem.diamond_daily * dbcMiscItem.diamond_duration_daily).ToString();
        }

        // 奖励物品
        SetPackageItem(packageItemList);

        // 购买按钮
        BuyBtnName.text = common.Logic.GetIapPriceString(mDbcPayActivityGift.product_id);
        // Compares this gift's own bought count, not the activity-wide total, with the activity's
        // buy_limit_count.
        int countBought = GetBoughtCount(dbcPayActivity.id, mDbcPayActivityGift);

        if (countBought < dbcPayActivity.buy_limit_count)
        {
            PayActivityInfo activityInfo;
            // The countdown appears only when the player holds data for the activity. It measures
            // from the current UTC time in player data to the activity's EndUtc.
            if (Data.PlayerDataMgr.User.PayActivityId2Info.TryGetValue(dbcPayActivity.id, out activityInfo))
            {
                TimeRemaining.gameObject.SetActive(true);
                TimeRemaining.text = common.Logic.GetRemainingTime(Data.PlayerDataMgr.GetUtcNow(), activityInfo.EndUtc);
            }
            else
            {
                TimeRemaining.gameObject.SetActive(false);
            }

            BoughtMask.SetActive(false);
            BuyBtn.gameObject.SetActive(true);
        }
        else
        {
            // At the limit the mask replaces the button. OnBuyClick does no count check of its
            // own, so hiding the button is what stops further purchases here.
            TimeRemaining.gameObject.SetActive(false);
            BoughtMask.SetActive(true);
            BuyBtn.gameObject.SetActive(false);
        }
    }

    private void OnBuyClick()
    {
        GameUI.Open(garravex.PanelId.iap_confirm, mDbcPayActivityGift.product_id);
    }

    #endregion
}
