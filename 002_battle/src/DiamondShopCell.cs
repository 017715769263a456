/*
 * Fills one diamond-shop list cell from a garravex.DiamondShop row and opens a purchase panel when
 * the cell is tapped. Refresh stores the row, looks up its misc item or gift package through
 * DbcManager, and sets the icon, name, amount labels and price. OnCellClick later reads that same
 * stored row to choose which panel to open, so Refresh has to run before a click can do anything
 * meaningful.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiamondShopCell : ScrollCell
{
    public RectTransform Container;
    public Image RewardIcon;
    public Text GoodsName;

    public GameObject MaxText;
    public Text Count;
    public Text BaseCount;
    public Text ExtraCount;
    public Text Cost;
    public Button CellBtn;

    /// <summary>
    /// The row this cell shows. Only Refresh sets it, and OnCellClick reads it.
    /// </summary>
    private garravex.DiamondShop mDbcDiamondShop;

    private void Start()
    {
        CellBtn.onClick.AddListener(OnCellClick);
    }

    public void Refresh(garravex.DiamondShop dbcDiamondShop)
    {
        mDbcDiamondShop = dbcDiamondShop;

        // All optional labels are hidden first, so every call starts from the same blank state. A
        // cell refreshed with a different row then keeps no labels left over from the previous
        // one.
        MaxText.SetActive(false);
        Count.gameObject.SetActive(false);
        BaseCount.gameObject.SetActive(false);
        ExtraCount.gameObject.SetActive(false);

        switch (mDbcDiamondShop.goods_type)
        {
            case commdef.DIAMOND_SHOP_GOODS.DSG_MISC:
                {
                    var dbcMiscItem = DbcManager.GetMiscItem(mDbcDiamondShop.misc_item_id);
                    RewardIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", dbcMiscItem.icon);
                    RewardIcon.SetNativeSize();
                    GoodsName.text = DbcManager.GetGlobalText(dbcMiscItem.name_lang_id);

                    // The item type decides which amount labels appear. Types not listed here only
                    // get an error log, leaving the icon and name set but no amount shown.
                    switch (dbcMiscItem.type)
                    {
                        case commdef.MISC_ITEM_TYPE.MSI_MAX_ENERGY:
                        case commdef.MISC_ITEM_TYPE.MSI_MAX_TICKET:
                            MaxText.SetActive(true);
                            break;

                        case commdef.MISC_ITEM_TYPE.MSI_GOLD_PACK:
                            // With a bonus, base and bonus appear as two "+" labels; otherwise
                            // only Count is used. For example, base 100 with bonus 20 gives "+100"
                            // and "+20", while base 100 with bonus 0 gives "+100" in Count.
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
                            break;

                        case commdef.MISC_ITEM_TYPE.MSI_DIAMOND_PACK:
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
                            break;

                        case commdef.MISC_ITEM_TYPE.MSI_DOUBLE_EXP:
                            Count.gameObject.SetActive(true);
                            // Whole days use the day text and anything else uses hours. 48 hours
                            // gives the day format with 2, and 36 hours gives the hour format with
                            // 36. A value of 0 also passes the modulo test and shows 0 days.
                            if (dbcMiscItem.double_exp_hour % 24 == 0)
                            {
                                Count.text = string.Format(DbcManager.GetUIText(garravex.UIText.time_some_day), dbcMiscItem.double_exp_hour / 24);
                            }
                            else
                            {
                                Count.text = string.Format(DbcManager.GetUIText(garravex.UIText.time_some_hour), dbcMiscItem.double_exp_hour);
                            }
                            break;

                        default:
                            Debugger.LogError("DiamondShopCell，综合物品类型未处理：" + dbcMiscItem.type);
                            break;
                    }
                }
                break;

            case commdef.DIAMOND_SHOP_GOODS.DSG_GIFT:
                {
                    var dbcGiftPackage = DbcManager.GetGiftPackage(mDbcDiamondShop.gift_pack_id);
                    RewardIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", dbcGiftPackage.icon);
                    RewardIcon.SetNativeSize();
                    GoodsName.text = DbcManager.GetGlobalText(dbcGiftPackage.name_lang_id);
                }
                break;
        }

        // The price is written for both goods types. A goods type matching neither case still gets
        // its price but keeps the icon and name from whatever the cell showed before.
        Cost.text = mDbcDiamondShop.price.ToString();
    }

    private void OnCellClick()
    {
        switch (mDbcDiamondShop.goods_type)
        {
            case commdef.DIAMOND_SHOP_GOODS.DSG_MISC:
                {
                    var dbcMiscItem = DbcManager.GetMiscItem(mDbcDiamondShop.misc_item_id);
                    // Double-exp items open their own purchase panel and every other misc type
                    // shares the confirm panel. Gift packs go to the package panel, and each panel
                    // receives the stored row.
                    switch (dbcMiscItem.type)
                    {
                        case commdef.MISC_ITEM_TYPE.MSI_DOUBLE_EXP:
                            GameUI.Open(garravex.PanelId.diamond_shop_buy_double_exp, mDbcDiamondShop);
                            break;

                        default:
                            GameUI.Open(garravex.PanelId.diamond_shop_buy_confirm, mDbcDiamondShop);
                            break;
                    }
                }
                break;

            case commdef.DIAMOND_SHOP_GOODS.DSG_GIFT:
                GameUI.Open(garravex.PanelId.diamond_shop_buy_package, mDbcDiamondShop);
                break;
        }
    }
}
