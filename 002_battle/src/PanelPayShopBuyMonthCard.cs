/*
 * Shows a month-card offer from a pay-shop row and leads the player on to the store confirmation.
 * OnPreStart labels the buttons and passes the PayShop open argument to OnOpen. OnOpen stores the
 * row, fills the name, icon, description and daily-diamond line from the linked misc item, and
 * then picks the buttons from the player's buy-limit record. OnStart wires the buttons. Buy reads
 * the stored row for its product id.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelPayShopBuyMonthCard : PanelPopupLarge
{
    public Text PanelName;
    public Image MonthCardIcon;
    public Text Description;
    public GameObject DiamondDailyContainer;
    public Text DiamondDaily;

    public Button BuyBtn;
    public Text BuyBtnName;
    public Button CancelBtn;
    public Text CancelBtnName;
    public Button OkBtn;
    public Text OkBtnName;

    /// <summary>
    /// Row received when the panel opens; OnBuyClick reads it again later.
    /// </summary>
    garravex.PayShop mDbcPayShop;

    protected override void OnPreStart()
    {
        BuyBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_buy);
        CancelBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_cancel);
        OkBtnName.text = DbcManager.GetUIText(garravex.UITextTitle.btn_ok);

        InvokeArgs<garravex.PayShop>(OnOpen);
    }

    protected override void OnStart()
    {
        BuyBtn.onClick.AddListener(OnBuyClick);
        CancelBtn.onClick.AddListener(OnCancelClick);
        OkBtn.onClick.AddListener(OnOkClick);
    }

    void OnOpen(garravex.PayShop dbcPayShop)
    {
        mDbcPayShop = dbcPayShop;

        garravex.MiscItem dbcMiscItem = DbcManager.GetMiscItem(mDbcPayShop.misc_item_id);

        PanelName.text = DbcManager.GetGlobalText(dbcMiscItem.name_lang_id);

        MonthCardIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", dbcMiscItem.icon);
        // Sizes the image to the sprite's own pixel size, so icons of different sizes are not
        // stretched to the prefab's rect.
        MonthCardIcon.SetNativeSize();

        Description.text = DbcManager.GetGlobalText(dbcMiscItem.desc_lang_id);

        // The daily line is hidden for cards that grant no diamonds. For example, diamond_daily 0
        // hides it, while 50 shows the formatted text with 50 in it.
        if (dbcMiscItem.diamond_daily > 0)
        {
            DiamondDailyContainer.SetActive(true);
            DiamondDaily.text = string.Format(DbcManager.GetUIText(garravex.UIText.text_month_card_gain_diamond_everyday), dbcMiscItem.diamond_daily);
        }
        else
        {
            DiamondDailyContainer.SetActive(false);
        }

        ShopBuyLimitInfo shopBuyLimitInfo;
        // With no record for this slot the player has never bought it, so Buy and Cancel show, as
        // in the unlocked case.
        if (Data.PlayerDataMgr.User.SlotId2PayShopBuyLimitInfo.TryGetValue(mDbcPayShop.slot, out shopBuyLimitInfo))
        {
            // A limited offer is used up once BoughtTimes reaches buy_limit_count. For example, 1
            // bought of a limit of 1 leaves only the Ok button. BLT_NONE never locks.
            if (mDbcPayShop.buy_limit_type != commdef.BUY_LIMIT_TYPE.BLT_NONE && shopBuyLimitInfo.BoughtTimes >= mDbcPayShop.buy_limit_count)
            {
                BuyBtn.gameObject.SetActive(false);
                CancelBtn.gameObject.SetActive(false);
                OkBtn.gameObject.SetActive(true);
            }
            else
            {
                BuyBtn.gameObject.SetActive(true);
                CancelBtn.gameObject.SetActive(true);
                OkBtn.gameObject.SetActive(false);
            }
        }
        else
        {
            BuyBtn.gameObject.SetActive(true);
            CancelBtn.gameObject.SetActive(true);
            OkBtn.gameObject.SetActive(false);
        }
    }

    void OnBuyClick()
    {
        // Closes this popup before opening the confirmation for the row's product id.
        GameUI.Close(DbcPanel.id);
        GameUI.Open(garravex.PanelId.iap_confirm, mDbcPayShop.product_id);
    }

    void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }

    void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
