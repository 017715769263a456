/*
 * A popup for the rune pay activity with three parts: a recycled scroll grid of rune-set slots in
 * one toggle group, a detail area for the selected gift, and a buy button that opens the in-app
 * purchase confirmation. OnStart selects the first valid gift, builds the grid, and runs the
 * update handler once to fill the date range, remaining count and cells. Refresh then draws the
 * selected gift's description, item bars and price. Turning a slot on changes the selection and
 * reruns Refresh, and whenever no rune activity is found the panel closes.
 */
using static Data;
using UnityEngine;
using UnityEngine.UI;
using pb;

public class PanelGiftRune : PanelPopupLarge
{
    public Text PanelName;
    public Text BuyInstruction;
    public Text RemainBuyTimes;
    public GameObject GiftInstructionContainer;
    public Text GiftInstruction1;
    public Text GiftInstruction2;
    public Text RuneStar;
    public Text RuneCount;
    public Text GiftRuneQuality;
    public GiftItemBar[] GiftItemList;
    public Text RuneSetEffectDesc;
    public RectTransform RuneSetContent;
    public UIGridLayoutGroup RuneSetGridLayout;
    public UIToggleGroup RuneSetToggleGroup;
    public Button BuyBtn;
    public Text BuyBtnName;
    public Button CloseBtn;
    private Object mCellPrefab;
    private ScrollOptimizer1 mScrollOptimizer;
    /// <summary>
    /// The valid gifts from common.Logic, which the scroll cells index by position.
    /// </summary>
    private System.Collections.Generic.List<garravex.PayActivity.Gift> mDbcPayActivityList;
    /// <summary>
    /// Null when there are no valid gifts or when a toggle carried something other than a gift.
    /// Refresh and OnBuyClick then do nothing.
    /// </summary>
    private garravex.PayActivity.Gift mSelectedDbcPayActivityGift;

    private void Update()
    {
        if (mScrollOptimizer != null)
        {
            mScrollOptimizer.Update();
        }
    }

    protected override void OnPreStart()
    {
        garravex.PayActivity dbcPayActivity = GetDbcPayActivity();
        if (dbcPayActivity == null)
        {
            OnCloseClick();
            return;
        }

        PanelName.text = DbcManager.GetGlobalText(dbcPayActivity.name_lang_id);

        GiftInstruction1.text = DbcManager.GetUIText(garravex.UIText.text_gift_rune_instruction_1);
        GiftInstruction2.text = DbcManager.GetUIText(garravex.UIText.text_gift_rune_instruction_2);
        RuneStar.text = DbcManager.GetUIText(garravex.UIText.text_gift_rune_star);
        // A fixed count suffix is appended to the localized rune label.
        RuneCount.text = DbcManager.GetUIText(garravex.UIText.text_rune) + "x5";
        GiftRuneQuality.text = DbcManager.GetUIText(garravex.UIText.text_gift_rune_quality);
        
    }

    protected override void OnStart()
    {
        this.RegisterProtocolEvent<activity.S_PAY_ACTIVITY_UPDATE>(OPCODE.ACTIVITY_S_PAY_ACTIVITY_UPDATE,
            OnPayActivityUpdate);

        garravex.PayActivity dbcPayActivity = GetDbcPayActivity();
        if (dbcPayActivity == null)
        {
            OnCloseClick();
            return;
        }

        BuyBtn.onClick.AddListener(OnBuyClick);
        CloseBtn.onClick.AddListener(OnCloseClick);

        mDbcPayActivityList = common.Logic.GetPayActivityValidGift(dbcPayActivity);
        // With an empty list nothing is selected, and the detail area stays as laid out.
        if (mDbcPayActivityList.Count > 0)
        {
            mSelectedDbcPayActivityGift = mDbcPayActivityList[0];
        }
        
        mCellPrefab = ResourceManager.Load("Prefab/City/GiftPackage", "GiftRuneSetSlot");
        mScrollOptimizer = new ScrollOptimizer1(RuneSetGridLayout, OnBuildCell, OnUpdateCell);
        mScrollOptimizer.SetMaxCell(mDbcPayActivityList.Count);
        mScrollOptimizer.start = true;
        
        // Must come after the scroll optimizer is created, because the handler calls UpdateCell on
        // it.
        OnPayActivityUpdate(null);
        Refresh(mSelectedDbcPayActivityGift);
    }
    
    private void OnPayActivityUpdate(activity.S_PAY_ACTIVITY_UPDATE msg)
    {
        garravex.PayActivity dbcPayActivity = GetDbcPayActivity();
        if (dbcPayActivity == null)
        {
            OnCloseClick();
            return;
        }

        PayActivityInfo payActivityInfo;
        if (!PlayerDataMgr.User.PayActivityId2Info.TryGetValue(dbcPayActivity.id, out payActivityInfo))
        {
            OnCloseClick();
            return;
        }

        System.DateTime openTime = System.DateTime.Parse("1970-01-01 00:00:00")
            .AddSeconds(payActivityInfo.OpenUtc).ToLocalTime();
        System.DateTime endTime = System.DateTime.Parse("1970-01-01 00:00:00")
            .AddSeconds(payActivityInfo.EndUtc).ToLocalTime();
        string openDayText = openTime.ToString("MM/dd");
        string endDayText = endTime.ToString("MM/dd");

        string buyTimesText = string.Format(DbcManager.GetUIText(garravex.UIText.text_will_be_how_many_buy_times),
            UIUtility.EncodeColor(156, 210, 212, dbcPayActivity.buy_limit_count.ToString()));
        BuyInstruction.text = UIUtility.EncodeColor(140, 156, 172, string.Format("{0}-{1} {2}", openDayText,
            endDayText, buyTimesText));
        
        int remainingCount = GetCountRemaining(dbcPayActivity);
        RemainBuyTimes.text = string.Format(DbcManager.GetUIText(garravex.UIText.text_xxx_buy_times_remaining),
            remainingCount);

        mScrollOptimizer.UpdateCell();
    }

    private GameObject OnBuildCell(int index)
    {
        if (index >= mDbcPayActivityList.Count)
        {
            return null;
        }
        return (GameObject) Instantiate(mCellPrefab);
    }

    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < mDbcPayActivityList.Count)
        {
            GiftRuneSetSlot giftRuneSetSlot = (GiftRuneSetSlot) cell;
            giftRuneSetSlot.Refresh(mDbcPayActivityList[index]);
            // Listeners are cleared and isOn is set before the handler is added back. This way a
            // recycled cell neither stacks handlers nor reports a selection change while it is
            // being filled.
            giftRuneSetSlot.SlotToggle.onValueChanged.RemoveAllListeners();
            giftRuneSetSlot.SlotToggle.group = RuneSetToggleGroup;
            // Slots are matched by gift number, so the selected slot is marked again after cells
            // are recycled.
            giftRuneSetSlot.SlotToggle.isOn = mSelectedDbcPayActivityGift != null &&
                                      mDbcPayActivityList[index].number == mSelectedDbcPayActivityGift.number;
            giftRuneSetSlot.SlotToggle.onValueChanged.AddListener(OnRuneSetSlotChanged);
        }
    }

    private garravex.PayActivity GetDbcPayActivity()
    {
        foreach (var kv in PlayerDataMgr.User.PayActivityId2Info)
        {
            garravex.PayActivity dbcPayActivity = DbcManager.GetPayActivity(kv.Key);
            // Returns the first rune or rune_submit activity in the map's enumeration order.
            if (dbcPayActivity.type == garravex.PayActivityType.rune ||
                dbcPayActivity.type == garravex.PayActivityType.rune_submit)
            {
                return dbcPayActivity;
            }
        }
        return null;
    }

    private void Refresh(garravex.PayActivity.Gift dbcPayActivityGift)
    {
        garravex.PayActivity dbcPayActivity = GetDbcPayActivity();
        if (dbcPayActivity == null)
        {
            OnCloseClick();
            return;
        }

        // Null when nothing is selected, in which case the detail area keeps its previous content.
        if (dbcPayActivityGift == null)
        {
            return;
        }
        
        RuneSetEffectDesc.text = common.Logic.GetRuneDescWithColon(dbcPayActivityGift.gift_rune_type);
        
        int giftId;
        // Before any purchase, the first-buy instructions are shown and the first-buy package is
        // used. A first_buy_gift_id of 0 falls back to gift_id, so with first_buy_gift_id 0 and
        // gift_id 7, package 7 is shown either way.
        if (IsFirstBuy(dbcPayActivity))
        {
            GiftInstructionContainer.SetActive(true);
            giftId = dbcPayActivityGift.first_buy_gift_id == 0
                ? dbcPayActivityGift.gift_id
                : dbcPayActivityGift.first_buy_gift_id;
        }
        else
        {
            GiftInstructionContainer.SetActive(false);
            giftId = dbcPayActivityGift.gift_id;
        }
        SetPackageItem(giftId);
        BuyBtnName.text = common.Logic.GetIapPriceString(dbcPayActivityGift.product_id);
    }

    /// <summary>
    /// Same sum as in the first-buy check: buy_limit_count minus all bought counts. It returns 0
    /// without a record and can go below zero.
    /// </summary>
    private int GetCountRemaining(garravex.PayActivity dbcPayActivity)
    {
        PayActivityInfo payActivityInfo;
        if (!PlayerDataMgr.User.PayActivityId2Info.TryGetValue(dbcPayActivity.id, out payActivityInfo))
        {
            return 0;
        }

        int boughtCount = 0;
        foreach (System.Collections.Generic.KeyValuePair<int ,int> kv in payActivityInfo.Number2BoughtCount)
        {
            boughtCount += kv.Value;
        }

        return dbcPayActivity.buy_limit_count - boughtCount;
    }

    private void SetPackageItem(int giftId)
    {
        garravex.GiftPackage dbcGiftPackage = DbcManager.GetGiftPackage(giftId);
        System.Collections.Generic.List<garravex.GiftPackage.ItemInfo> itemInfoList =
            common.Logic.GetPackageItem(dbcGiftPackage);

        // i walks the item bars and j walks the package items. An unhandled item type hides bar i
        // and decrements it, so the next item lands on the same bar. For example, items [resource,
        // unknown, misc] with 4 bars give bar 0 resource, bar 1 misc, and bars 2 and 3 hidden.
        // Items beyond the bar count are not shown.
        int i = 0;
        int j = 0;
        for (; i < GiftItemList.Length; j++, i++)
        {
            if (j < itemInfoList.Count)
            {
                GiftItemList[i].gameObject.SetActive(true);
                switch(itemInfoList[j].item_type)
                {
                    case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_RESOURCE:
                        GiftItemList[i].SetResource(itemInfoList[j].resource_type, itemInfoList[j].count);
                        break;
                    case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_MISC:
                        GiftItemList[i].SetMiscItem(itemInfoList[j].misc_item_id, itemInfoList[j].count);
                        break;
                    case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_SCROLL:
                        GiftItemList[i].SetScroll(itemInfoList[j].scroll_type, itemInfoList[j].count);
                        break;
                    case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_CARD_RAINBOW_2:
                        GiftItemList[i].SetRainbowCard(2, itemInfoList[j].count);
                        break;
                    case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_CARD_RAINBOW_3:
                        GiftItemList[i].SetRainbowCard(3, itemInfoList[j].count);
                        break;
                    case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_CARD_RAINBOW_4:
                        GiftItemList[i].SetRainbowCard(4, itemInfoList[j].count);
                        break;
                    case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_CARD_DEMON:
                        GiftItemList[i].SetDemonCard(itemInfoList[j].count);
                        break;
                    case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_CARD:
                        GiftItemList[i].SetCard(itemInfoList[j].card_template_id, itemInfoList[j].count);
                        break;
                    default:
                        Debugger.Log("礼包物品类型未处理：" + itemInfoList[j].item_type);
                        GiftItemList[i].gameObject.SetActive(false);
                        i--;
                        break;
                }
            }
            else
            {
                GiftItemList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// True only when the player has a record and its bought counts sum to zero or less. Having no
    /// record counts as not a first buy.
    /// </summary>
    private bool IsFirstBuy(garravex.PayActivity dbcPayActivity)
    {
        PayActivityInfo payActivityInfo;
        if (!PlayerDataMgr.User.PayActivityId2Info.TryGetValue(dbcPayActivity.id, out payActivityInfo))
        {
            return false;
        }

        int boughtCount = 0;
        foreach (System.Collections.Generic.KeyValuePair<int ,int> kv in payActivityInfo.Number2BoughtCount)
        {
            boughtCount += kv.Value;
        }
        return boughtCount <= 0;
    }

    private void OnRuneSetSlotChanged(bool value, object data)
    {
        // Only a toggle turning on acts, so the off event from the previously selected slot is
        // ignored.
        if (value)
        {
            // The as cast yields null for data that is not a gift, and Refresh then leaves the
            // detail area unchanged.
            mSelectedDbcPayActivityGift = data as garravex.PayActivity.Gift;
            Refresh(mSelectedDbcPayActivityGift);
        }
    }
    
    /// <summary>
    /// The checks run in order: the activity exists, purchases remain, and a gift is selected. Only
    /// after all three does the IAP confirmation open with the selected gift's product id.
    /// </summary>
    private void OnBuyClick()
    {
        garravex.PayActivity dbcPayActivity = GetDbcPayActivity();
        if (dbcPayActivity == null)
        {
            OnCloseClick();
            return;
        }
        if (GetCountRemaining(dbcPayActivity) <= 0)
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_shop_no_buy_times));
            return;    
        }

        if (mSelectedDbcPayActivityGift == null)
        {
            return;
        }
        
        GameUI.Open(garravex.PanelId.iap_confirm, mSelectedDbcPayActivityGift.product_id);
    }
    
    private void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
