/*
 * Popup panel for the demon pay activity. It finds the player's demon or demon_submit activity,
 * shows its sale window, remaining purchases and first valid gift, and opens the purchase
 * confirmation. OnPreStart sets the title and fixed instruction texts. OnStart subscribes to
 * pay-activity update messages and calls the same handler with null for the first fill, so every
 * later update redraws the panel. Package items are split into two bar groups: up to two cards on
 * the card bars and everything else on the item bars. Whenever the activity or the player's data
 * for it is missing, the panel closes itself.
 */
using System;
using System.Collections.Generic;
using pb;
using pb.activity;
using UnityEngine;
using UnityEngine.UI;

public class PanelGiftDemon : PanelPopupLarge
{
    #region 自动属性

    public UnityEngine.UI.Text PanelName;
    public UnityEngine.UI.Text BuyInstruction;
    public UnityEngine.UI.Text RemainBuyTimes;

    public GameObject GiftInstructionContainer;
    public Text GiftInstruction1; 
    public Text GiftInstruction2; 
    public GiftItemBar[] GiftCardList;
    public GiftItemBar[] GiftItemList;
    public Button BuyBtn;
    public Text BuyBtnName;
    public Button CloseBtn;

    #endregion


    /// <summary>
    /// Gift shown by the last update; OnBuyClick buys its product.
    /// </summary>
    private garravex.PayActivity.Gift mDbcPayActivityGift;


    #region 系统函数

    /// <summary>
    /// If no matching activity exists, the panel closes before any text is set.
    /// </summary>
    protected override void OnPreStart()
    {
        var dbcPayActivity = GetDbcPayActivity();
        if (null == dbcPayActivity)
        {
            OnCloseClick();
            return;
        }

        PanelName.text = DbcManager.GetGlobalText(dbcPayActivity.name_lang_id);

        GiftInstruction1.text = DbcManager.GetUIText(garravex.UIText.text_gift_demon_instruction_1);
        GiftInstruction2.text = DbcManager.GetUIText(garravex.UIText.text_gift_demon_instruction_2);
    }

    protected override void OnStart()
    {
        RegisterProtocolEvent<S_PAY_ACTIVITY_UPDATE>(OPCODE.ACTIVITY_S_PAY_ACTIVITY_UPDATE,
            OnPayActivityUpdate);

        BuyBtn.onClick.AddListener(OnBuyClick);
        CloseBtn.onClick.AddListener(OnCloseClick);

        // The handler never reads its message and rereads player data instead, so null works for
        // the initial draw.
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

        // OpenUtc and EndUtc are Unix seconds. The epoch DateTime has unspecified kind, which
        // ToLocalTime treats as UTC before shifting it to the device's time zone.
        DateTime openDateTime = new DateTime(1970, 1, 1)
            .AddSeconds(activityInfo.OpenUtc)
            .ToLocalTime();

        DateTime endDateTime = new DateTime(1970, 1, 1)
            .AddSeconds(activityInfo.EndUtc)
            .ToLocalTime();

        // Only month and day are shown. They are joined as open-end in front of the instruction
        // text, and the whole string is wrapped with the color from EncodeColor.
        string openString = openDateTime.ToString("MM/dd");
        string endString = endDateTime.ToString("MM/dd");
        string instructionString = DbcManager.GetUIText(garravex.UIText.text_gift_buy_instruction);
        BuyInstruction.text = UIUtility.EncodeColor(140, 156, 172,
            $"{openString}-{endString} {instructionString}");

        int remainCount = GetCountRemaining(dbcPayActivity);
        RemainBuyTimes.text = $"{string.Format(DbcManager.GetUIText(garravex.UIText.text_xxx_buy_times_remaining), remainCount)}";

        // Only the first valid gift is shown and sold, so this expects at least one valid gift.
        List<garravex.PayActivity.Gift> giftList = common.Logic.GetPayActivityValidGift(dbcPayActivity);
        mDbcPayActivityGift = giftList[0];

        var dbcGiftPackage = DbcManager.GetGiftPackage(mDbcPayActivityGift.gift_id);
        List<garravex.GiftPackage.ItemInfo> packageItemList = common.Logic.GetPackageItem(dbcGiftPackage);

        List<garravex.GiftPackage.ItemInfo> packageItemList1 = new List<garravex.GiftPackage.ItemInfo>();
        List<garravex.GiftPackage.ItemInfo> packageItemList2 = new List<garravex.GiftPackage.ItemInfo>();

        // Cards fill packageItemList1 up to two entries: demon cards go to the front and rainbow
        // cards to the back. Cards beyond two go to the front of packageItemList2, and all other
        // items go to its back. For example, [rainbow3, demon, demon, scroll] gives list1 [demon,
        // rainbow3] and list2 [demon, scroll].
        for (int i = 0; i < packageItemList.Count; ++i)
        {
            switch (packageItemList[i].item_type)
            {
                case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_CARD_DEMON:
                    if (packageItemList1.Count < 2)
                    {
                        packageItemList1.Insert(0, packageItemList[i]);
                    }
                    else
                    {
                        packageItemList2.Insert(0, packageItemList[i]);
                    }

                    break;
                case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_CARD_RAINBOW_2:
                case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_CARD_RAINBOW_3:
                case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_CARD_RAINBOW_4:
                    if (packageItemList1.Count < 2)
                    {
                        packageItemList1.Add(packageItemList[i]);
                    }
                    else
                    {
                        packageItemList2.Insert(0, packageItemList[i]);
                    }

                    break;
                default:
                    packageItemList2.Add(packageItemList[i]);
                    break;
            }
        }

        SetPackageItem(packageItemList1, GiftCardList);
        SetPackageItem(packageItemList2, GiftItemList);

        BuyBtnName.text = common.Logic.GetIapPriceString(mDbcPayActivityGift.product_id);
    }

    /// <summary>
    /// Returns the first activity, in dictionary enumeration order, among those the player holds
    /// data for, whose configured type is demon or demon_submit. Returns null if none matches.
    /// </summary>
    private garravex.PayActivity GetDbcPayActivity()
    {
        foreach (var kv in Data.PlayerDataMgr.User.PayActivityId2Info)
        {
            var dbcPayActivity = DbcManager.GetPayActivity(kv.Key);
            if (dbcPayActivity.type == garravex.PayActivityType.demon
                || dbcPayActivity.type == garravex.PayActivityType.demon_submit)
            {
                return dbcPayActivity;
            }
        }

        return null;
    }

    /// <summary>
    /// Activity-wide remainder: the limit minus the bought counts of every gift in the activity, or
    /// 0 with no player data.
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

    private void SetPackageItem(List<garravex.GiftPackage.ItemInfo> list, GiftItemBar[] giftItemList)
    {
        // Same bar filling as the other gift views, but against the bar array passed in, so one
        // method serves both the card and item groups. An unhandled type hides the bar and
        // decrements index so the next item reuses it.
        for (int index = 0, listIndex = 0; index < giftItemList.Length; ++index, ++listIndex)
        {
            if (listIndex < list.Count)
            {
                giftItemList[index].gameObject.SetActive(true);
                switch (list[listIndex].item_type)
                {
                    case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_RESOURCE:
                        giftItemList[index].SetResource(list[listIndex].resource_type, list[listIndex].count);
                        break;
                    case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_MISC:
                        giftItemList[index].SetMiscItem(list[listIndex].misc_item_id, list[listIndex].count);
                        break;
                    case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_SCROLL:
                        giftItemList[index].SetScroll(list[listIndex].scroll_type, list[listIndex].count);
                        break;
                    case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_CARD_RAINBOW_2:
                        giftItemList[index].SetRainbowCard(2, list[listIndex].count);
                        break;
                    case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_CARD_RAINBOW_3:
                        giftItemList[index].SetRainbowCard(3, list[listIndex].count);
                        break;
                    case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_CARD_RAINBOW_4:
                        giftItemList[index].SetRainbowCard(4, list[listIndex].count);
                        break;
                    case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_CARD_DEMON:
                        giftItemList[index].SetDemonCard(list[listIndex].count);
                        break;
                    case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_CARD:
                        giftItemList[index].SetCard(list[listIndex].card_template_id, list[listIndex].count);
                        break;
                    default:
                        Debugger.LogError("礼包物品类型未处理：" + list[listIndex].item_type);
                        giftItemList[index].gameObject.SetActive(false);
                        --index;
                        break;
                }
            }
            else
            {
                giftItemList[index].gameObject.SetActive(false);
            }
        }
    }

    #endregion

    #region  点击事件

    private void OnBuyClick()
    {
        // The activity is looked up again at click time, and the panel closes if it is gone.
        var dbcPayActivity = GetDbcPayActivity();
        if (null == dbcPayActivity)
        {
            OnCloseClick();
            return;
        }

        // A remaining count of 0 or less shows the no-buy-times alert instead of the purchase
        // confirmation.
        if (GetCountRemaining(dbcPayActivity) <= 0)
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_shop_no_buy_times));
            return;
        }

        GameUI.Open(garravex.PanelId.iap_confirm, mDbcPayActivityGift.product_id);
    }

    private void OnCloseClick()
    {
        // Closes through GameUI using this panel's DbcPanel id.
        GameUI.Close(DbcPanel.id);
    }

    #endregion
}
