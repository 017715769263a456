/*
 * One reusable row of the pay-shop list. Refresh stores a PayShop row and hides every optional
 * element. It then shows the icon, name and amount for the goods type, and finally the buy-limit
 * state: either the price with a bought counter, or a locked mask with a refresh time once the
 * limit is used up. OnCellClick uses the stored row to open the month-card popup or the package
 * popup, or the store confirmation directly. Start labels the bought marker and wires the click.
 */
using UnityEngine;
using UnityEngine.UI;

public class PayShopCell : ScrollCell
{
    public RectTransform Container;
    public Image RewardIcon;
    public GameObject LockedMask;
    public Text GoodsName;
    public Text BuyLimitedText;
    public Text Count;
    public Text BaseCount;
    public Text ExtraCount;
    public Text RefreshTime;
    public Text BoughtTimes;
    public Text BoughtText;
    public Text Cost;
    public Button CellBtn;

    /// <summary>
    /// Last row given to Refresh; OnCellClick acts on it.
    /// </summary>
    garravex.PayShop mDbcPayShop;

    private void Start()
    {
        // The bought label does not depend on the row, so it is set only once here.
        BoughtText.text = DbcManager.GetUIText(garravex.UIText.text_bought);
        CellBtn.onClick.AddListener(OnCellClick);
    }

    public void Refresh(garravex.PayShop dbcPayShop)
    {
        mDbcPayShop = dbcPayShop;

        // Cells are reused for different rows, so every optional element is switched off first,
        // and only the ones this row needs are turned back on below.
        LockedMask.SetActive(false);

        BuyLimitedText.gameObject.SetActive(false);
        Count.gameObject.SetActive(false);
        BaseCount.gameObject.SetActive(false);
        ExtraCount.gameObject.SetActive(false);
        BoughtTimes.gameObject.SetActive(false);
        RefreshTime.gameObject.SetActive(false);
        BoughtText.transform.parent.gameObject.SetActive(false);
        Cost.transform.parent.gameObject.SetActive(false);

        switch (mDbcPayShop.goods_type)
        {
            case commdef.PAY_SHOP_GOODS.PSG_MISC:
                {
                    garravex.MiscItem dbcMiscItem = DbcManager.GetMiscItem(mDbcPayShop.misc_item_id);

                    RewardIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", dbcMiscItem.icon);
                    RewardIcon.SetNativeSize();

                    GoodsName.text = DbcManager.GetGlobalText(dbcMiscItem.name_lang_id);

                    switch (dbcMiscItem.type)
                    {
                        // Month cards show no amount on the cell.
                        case commdef.MISC_ITEM_TYPE.MSI_MONTH_CARD:
                            break;

                        case commdef.MISC_ITEM_TYPE.MSI_GOLD_PACK:
                            {
                                // With a bonus, the base and bonus show apart: base_gold 1000 with
                                // addition_gold 200 gives "+1000" and "+200". Without a bonus,
                                // only Count shows "+1000".
                                if (dbcMiscItem.addition_gold > 0)
                                {
                                    BaseCount.gameObject.SetActive(true);
                                    ExtraCount.gameObject.SetActive(true);

                                    BaseCount.text = "+" + dbcMiscItem.base_gold;
                                    ExtraCount.text = "+" + dbcMiscItem.addition_gold;
                                }
                                else
                                {
                                    Count.gameObject.SetActive(true);

                                    Count.text = "+" + dbcMiscItem.base_gold;
                                }
                            }
                            break;

                        case commdef.MISC_ITEM_TYPE.MSI_DIAMOND_PACK:
                            {
                                // Same split as for gold, using the diamond fields.
                                if (dbcMiscItem.addition_diamond > 0)
                                {
                                    BaseCount.gameObject.SetActive(true);
                                    ExtraCount.gameObject.SetActive(true);

                                    BaseCount.text = "+" + dbcMiscItem.base_diamond;
                                    ExtraCount.text = "+" + dbcMiscItem.addition_diamond;
                                }
                                else
                                {
                                    Count.gameObject.SetActive(true);

                                    Count.text = "+" + dbcMiscItem.base_diamond;
                                }
                            }
                            break;

                        default:
                            // An unhandled misc type is only logged. The icon and name set above
                            // still show, with no amount.
                            Debugger.LogError("PayShopCell，综合物品类型未处理：" + dbcMiscItem.type);
                            break;
                    }
                }
                break;

            case commdef.PAY_SHOP_GOODS.PSG_GIFT:
                {
                    garravex.GiftPackage dbcGiftPackage = DbcManager.GetGiftPackage(mDbcPayShop.gift_pack_id);
                    RewardIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", dbcGiftPackage.icon);
                    RewardIcon.SetNativeSize();

                    GoodsName.text = DbcManager.GetGlobalText(dbcGiftPackage.name_lang_id);
                }
                break;
        }

        switch (mDbcPayShop.buy_limit_type)
        {
            // Only these three limit types get a limit label and counter. Any other type, BLT_NONE
            // included, goes to the default case and shows just the price.
            case commdef.BUY_LIMIT_TYPE.BLT_WEEK:
            case commdef.BUY_LIMIT_TYPE.BLT_MONTH:
            case commdef.BUY_LIMIT_TYPE.BLT_MONTH_CARD:
                {
                    BuyLimitedText.gameObject.SetActive(true);
                    BuyLimitedText.text = common.Logic.GetBuyLimitDesc(mDbcPayShop.buy_limit_type, mDbcPayShop.buy_limit_count);

                    ShopBuyLimitInfo shopBuyLimitInfo;
                    if (Data.PlayerDataMgr.User.SlotId2PayShopBuyLimitInfo.TryGetValue(mDbcPayShop.slot, out shopBuyLimitInfo))
                    {
                        // While buys remain, the counter and price show; for example, 1 bought of
                        // 3 reads "1/3".
                        if (shopBuyLimitInfo.BoughtTimes < mDbcPayShop.buy_limit_count)
                        {
                            BoughtTimes.gameObject.SetActive(true);
                            Cost.transform.parent.gameObject.SetActive(true);

                            BoughtTimes.text = string.Format("{0}/{1}", shopBuyLimitInfo.BoughtTimes, mDbcPayShop.buy_limit_count);
                            Cost.text = common.Logic.GetIapPriceString(mDbcPayShop.product_id);
                        }
                        else
                        {
                            // A refresh time of 0 or less is logged, but the locked state is still
                            // drawn with it.
                            if (shopBuyLimitInfo.RefreshUtc <= 0)
                            {
                                Debugger.LogErrorFormat("PayShopCell，商店刷新时间错误：{0}，slot：{1}", shopBuyLimitInfo.RefreshUtc, mDbcPayShop.slot);
                            }

                            LockedMask.SetActive(true);
                            RefreshTime.gameObject.SetActive(true);
                            BoughtText.transform.parent.gameObject.SetActive(true);

                            // Month cards show the time through GetRemainingTime and the week and
                            // month limits through GetExpiredTime, both measured from now to
                            // RefreshUtc.
                            if (mDbcPayShop.buy_limit_type == commdef.BUY_LIMIT_TYPE.BLT_MONTH_CARD)
                            {
                                RefreshTime.text = common.Logic.GetRemainingTime(Data.PlayerDataMgr.GetUtcNow(), shopBuyLimitInfo.RefreshUtc);
                            }
                            else
                            {
                                RefreshTime.text = common.Logic.GetExpiredTime(Data.PlayerDataMgr.GetUtcNow(), shopBuyLimitInfo.RefreshUtc);
                            }
                        }
                    }
                    else
                    {
                        // No record for the slot means nothing has been bought yet, so the counter
                        // starts at 0, as in "0/3".
                        BoughtTimes.gameObject.SetActive(true);
                        Cost.transform.parent.gameObject.SetActive(true);

                        BoughtTimes.text = string.Format("{0}/{1}", 0, mDbcPayShop.buy_limit_count);
                        Cost.text = common.Logic.GetIapPriceString(mDbcPayShop.product_id);
                    }
                }
                break;

            default:
                {
                    Cost.transform.parent.gameObject.SetActive(true);
                    Cost.text = common.Logic.GetIapPriceString(mDbcPayShop.product_id);
                }
                break;
        }
    }

    void OnCellClick()
    {
        switch (mDbcPayShop.goods_type)
        {
            case commdef.PAY_SHOP_GOODS.PSG_MISC:
                {
                    garravex.MiscItem dbcMiscItem = DbcManager.GetMiscItem(mDbcPayShop.misc_item_id);

                    switch (dbcMiscItem.type)
                    {
                        case commdef.MISC_ITEM_TYPE.MSI_MONTH_CARD:
                            {
                                // Month cards open their popup with the whole row, and no limit
                                // check is made here for them.
                                GameUI.Open(garravex.PanelId.pay_shop_buy_month_card, mDbcPayShop);
                            }
                            break;

                        default:
                            {
                                ShopBuyLimitInfo shopBuyLimitInfo;
                                // Buying goes ahead with no record, with BLT_NONE, or with buys
                                // left. The || order keeps shopBuyLimitInfo from being read when
                                // TryGetValue failed. When the limit is used up, the click does
                                // nothing.
                                if (!Data.PlayerDataMgr.User.SlotId2PayShopBuyLimitInfo.TryGetValue(mDbcPayShop.slot, out shopBuyLimitInfo)
                                    || mDbcPayShop.buy_limit_type == commdef.BUY_LIMIT_TYPE.BLT_NONE || shopBuyLimitInfo.BoughtTimes < mDbcPayShop.buy_limit_count)
                                {
                                    GameUI.Open(garravex.PanelId.iap_confirm, mDbcPayShop.product_id);
                                }
                            }
                            break;
                    }
                }
                break;

            case commdef.PAY_SHOP_GOODS.PSG_GIFT:
                {
                    // The whole row is passed, not just the product id, so the popup also gets the
                    // gift id, slot and limit fields.
                    GameUI.Open(garravex.PanelId.pay_shop_buy_package, mDbcPayShop);
                }
                break;
        }
    }
}
