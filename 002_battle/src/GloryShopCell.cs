/*
 * Fills one glory-shop list cell in either of two layouts: a shop item from garravex.GloryShop or
 * a tech upgrade from garravex.GloryTech. Each Refresh overload activates its own container,
 * stores its row in its own field and sets the labels. Each layout also has its own button, whose
 * handler reads that stored row to open a purchase panel. For shop items the purchase state comes
 * from the player's per-slot buy-limit records; for tech the next price comes from the player's
 * current tech level.
 */
using UnityEngine;
using UnityEngine.UI;

public class GloryShopCell : ScrollCell
{
    public Text GoodsName;
    public Text Cost;

    [Space]
    public GameObject NormalContainer;
    public Image RewardIcon;
    public Text RewardCount;
    public GameObject RuneSlotContainer;
    public RectTransform RuneSlotParent;
    public RuneStar RuneStar;
    public CardSlot CardSlot;

    public GameObject LockedMask;
    public Text BuyLimitedText;
    public Text RefreshTime;
    public Text BoughtTimes;
    public Text BoughtText;
    public Button NormalCellBtn;

    [Space]
    public GameObject TechContainer;
    public Image TechIcon;
    public Text CurrentLevel;
    public Text MaxLevelText;
    public Button TechCellBtn;
    
    /// <summary>
    /// Only Refresh(GloryShop) sets this, and only OnNormalCellClick reads it.
    /// </summary>
    private garravex.GloryShop mDbcGloryShop;
    /// <summary>
    /// Only Refresh(GloryTech) sets this, and only OnTechCellClick reads it.
    /// </summary>
    private garravex.GloryTech mDbcGloryTech;

    private void Start()
    {
        // The fixed captions are written once here because neither Refresh overload changes them.
        BoughtText.text = DbcManager.GetUIText(garravex.UIText.text_bought);
        MaxLevelText.text = DbcManager.GetUIText(garravex.UIText.text_reached_max_level);
        NormalCellBtn.onClick.AddListener(OnNormalCellClick);
        TechCellBtn.onClick.AddListener(OnTechCellClick);
    }

    public void Refresh(garravex.GloryShop dbcGloryShop)
    {
        mDbcGloryShop = dbcGloryShop;
        // Every optional element is hidden first, so each call starts from the same state and a
        // reused cell keeps nothing from its previous row. The two switches below then turn back
        // on only what applies.
        NormalContainer.SetActive(true);
        TechContainer.SetActive(false);
        RewardIcon.gameObject.SetActive(false);
        RuneSlotContainer.SetActive(false);
        CardSlot.gameObject.SetActive(false);

        LockedMask.SetActive(false);
        RewardCount.gameObject.SetActive(false);
        BuyLimitedText.gameObject.SetActive(false);
        RefreshTime.gameObject.SetActive(false);
        // Several labels are toggled through their parent object, so the whole object around the
        // label shows and hides, not just the text.
        BoughtText.transform.parent.gameObject.SetActive(false);
        BoughtTimes.gameObject.SetActive(false);
        Cost.transform.parent.gameObject.SetActive(false);

        switch (mDbcGloryShop.goods_type)
        {
            case commdef.GLORY_SHOP_GOODS.GSG_SCROLL:
                {
                    RewardIcon.gameObject.SetActive(true);
                    var dbcSummon = DbcManager.GetSummon(mDbcGloryShop.scroll_type);
                    RewardIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", dbcSummon.icon);

                    // A count of 1 leaves the count label hidden, while a count of 5 shows "x5".
                    if (mDbcGloryShop.count > 1)
                    {
                        RewardCount.gameObject.SetActive(true);
                        RewardCount.text = "x" + mDbcGloryShop.count;
                    }

                    GoodsName.text = DbcManager.GetGlobalText(dbcSummon.name_lang_id);
                }
                break;

            case commdef.GLORY_SHOP_GOODS.GSG_CARD_DEMON:
                {
                    CardSlot.gameObject.SetActive(true);
                    var config = DbcManager.GetConfig();
                    CardSlot.Refresh(config.demon_card_template_id, 0, true, 0, false);
                    var dbcCard = DbcManager.GetCard(config.demon_card_template_id);
                    GoodsName.text = DbcManager.GetGlobalText(dbcCard.name_lang_id);
                }
                break;
        }

        // Weekly and monthly limits look up the player's record for this slot. Any other limit
        // type just shows the price.
        switch (mDbcGloryShop.buy_limit_type)
        {
            case commdef.BUY_LIMIT_TYPE.BLT_WEEK:
            case commdef.BUY_LIMIT_TYPE.BLT_MONTH:
                {
                    BuyLimitedText.gameObject.SetActive(true);
                    BuyLimitedText.text = common.Logic.GetBuyLimitDesc(mDbcGloryShop.buy_limit_type, mDbcGloryShop.buy_limit_count);
                    
                    ShopBuyLimitInfo shopBuyLimitInfo;
                    // A slot with no record is shown as zero bought out of the limit, together
                    // with the price.
                    if (Data.PlayerDataMgr.User.SlotId2GloryShopBuyLimitInfo.TryGetValue(mDbcGloryShop.slot, out shopBuyLimitInfo))
                    {
                        // Below the limit the cell shows bought/limit and the price, so 1 of 3
                        // gives "1/3". At or above the limit, for example 3 of 3, the cell is
                        // locked and shows the time left until RefreshUtc instead of a price.
                        if (shopBuyLimitInfo.BoughtTimes < mDbcGloryShop.buy_limit_count)
                        {
                            BoughtTimes.gameObject.SetActive(true);
                            Cost.transform.parent.gameObject.SetActive(true);
                            BoughtTimes.text = string.Format("{0}/{1}", shopBuyLimitInfo.BoughtTimes, mDbcGloryShop.buy_limit_count);
                            Cost.text = mDbcGloryShop.price.ToString();
                        }
                        else
                        {
                            // A non-positive refresh time is only logged; the locked state and
                            // countdown are still shown with it.
                            if (shopBuyLimitInfo.RefreshUtc <= 0)
                            {
                                Debugger.LogErrorFormat("GloryShopCell，商店刷新时间错误：{0}，slot：{1}", shopBuyLimitInfo.RefreshUtc, mDbcGloryShop.slot);
                            }

                            LockedMask.SetActive(true);
                            RefreshTime.gameObject.SetActive(true);
                            BoughtText.transform.parent.gameObject.SetActive(true);
                            RefreshTime.text = common.Logic.GetExpiredTime(Data.PlayerDataMgr.GetUtcNow(), shopBuyLimitInfo.RefreshUtc);
                        }
                    }
                    else
                    {
                        BoughtTimes.gameObject.SetActive(true);
                        Cost.transform.parent.gameObject.SetActive(true);
                        BoughtTimes.text = string.Format("{0}/{1}", 0, mDbcGloryShop.buy_limit_count);
                        Cost.text = mDbcGloryShop.price.ToString();
                    }
                }
                break;
                
            default:
                Cost.transform.parent.gameObject.SetActive(true);
                Cost.text = mDbcGloryShop.price.ToString();
                break;
        }
    }

    public void Refresh(garravex.GloryTech dbcGloryTech)
    {
        mDbcGloryTech = dbcGloryTech;
        NormalContainer.SetActive(false);
        TechContainer.SetActive(true);

        TechIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", mDbcGloryTech.icon);
        TechIcon.SetNativeSize();
        GoodsName.text = DbcManager.GetGlobalText(mDbcGloryTech.name_lang_id);

        int currentLevel;
        // TryGetValue leaves currentLevel at 0 when the tech has no entry, so a tech the player
        // lacks is treated as level 0.
        Data.PlayerDataMgr.User.GloryTechId2Level.TryGetValue(mDbcGloryTech.id, out currentLevel);
        // At level 0 the level label and max-level caption stay hidden and the price of level 1 is
        // shown.
        if (currentLevel == 0)
        {
            CurrentLevel.gameObject.SetActive(false);
            MaxLevelText.transform.parent.gameObject.SetActive(false);
            Cost.transform.parent.gameObject.SetActive(true);
            var nextLevel = DbcManager.GetGloryTechLevel(mDbcGloryTech.id, currentLevel + 1);
            Cost.text = nextLevel.price.ToString();
        }
        else
        {
            CurrentLevel.gameObject.SetActive(true);
            CurrentLevel.text = "Lv." + currentLevel;

            var maxLevel = DbcManager.GetGloryTechMaxLevel(mDbcGloryTech.id);
            // Below the maximum the next level's price is shown; for example, level 2 of 5 shows
            // "Lv.2" and the level 3 price. At the maximum the price is hidden and the max-level
            // caption is shown instead.
            if (currentLevel < maxLevel)
            {
                MaxLevelText.transform.parent.gameObject.SetActive(false);
                Cost.transform.parent.gameObject.SetActive(true);
                var nextLevel = DbcManager.GetGloryTechLevel(mDbcGloryTech.id, currentLevel + 1);
                Cost.text = nextLevel.price.ToString();
            }
            else
            {
                MaxLevelText.transform.parent.gameObject.SetActive(true);
                Cost.transform.parent.gameObject.SetActive(false);
            }
        }
    }

    private void OnNormalCellClick()
    {
        // Scroll goods and demon-card goods open different purchase panels, each given the stored
        // shop row. Any other goods type does nothing on click.
        switch (mDbcGloryShop.goods_type)
        {
            case commdef.GLORY_SHOP_GOODS.GSG_SCROLL:
                GameUI.Open(garravex.PanelId.glory_shop_buy_scroll, mDbcGloryShop);
                break;

            case commdef.GLORY_SHOP_GOODS.GSG_CARD_DEMON:
                GameUI.Open(garravex.PanelId.glory_shop_buy_card, mDbcGloryShop);
                break;
        }
    }

    private void OnTechCellClick()
    {
        GameUI.Open(garravex.PanelId.glory_shop_buy_tech, mDbcGloryTech);
    }
}
