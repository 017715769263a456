/*
 * Popup for a guild shop entry that sells rune prefix stones, built directly on PanelPopupLarge
 * with its own text, icon and button fields. OnPreStart fills the fixed labels and the owned stone
 * count, then reads the entry; OnStart wires the three buttons. Icon, name and description come
 * from the rune prefix stone game resource, while the entry supplies count, slot and buy limit.
 * Buy hands the same entry to the guild shop buy confirm panel; Cancel and OK only close this
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelGuildShopBuyRunePrefixStone : PanelPopupLarge
{
    public Text PanelName;
    public Image RunePrefixStoneIcon;
    public Text RunePrefixStoneCount;
    public Text Description;
    public Text OwnCountText;
    public Text OwnCount;
    public Button BuyBtn;
    public Text BuyBtnName;
    public Button CancelBtn;
    public Text CancelBtnName;
    public Button OkBtn;
    public Text OkBtnName;

    private garravex.GuildShop mDbcGuildShop;

    public PanelGuildShopBuyRunePrefixStone()
    {
    }


    protected override void OnPreStart()
    {
        OwnCountText.text = DbcManager.GetUIText(garravex.UIText.text_own_count);
        // The owned count is read once when the panel starts and is not refreshed while it stays
        // open.
        OwnCount.text = Data.PlayerDataMgr.User.BaseAttr.RunePrefixStone.ToString();
        BuyBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_buy);
        CancelBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_cancel);
        OkBtnName.text = DbcManager.GetUIText(garravex.UITextTitle.btn_ok);
        this.InvokeArgs<garravex.GuildShop>(OnOpen);
    }

    protected override void OnStart()
    {
        BuyBtn.onClick.AddListener(OnBuyClick);
        CancelBtn.onClick.AddListener(OnCancelClick);
        OkBtn.onClick.AddListener(OnOkClick);
    }

    private void OnOpen(garravex.GuildShop dbcGuildShop)
    {
        mDbcGuildShop = dbcGuildShop;

        garravex.GameResource dbcGameResource = DbcManager.GetGameResource(commdef.GAME_RESOURCE_TYPE.GR_RUNE_PREFIX_STONE);
        PanelName.text = DbcManager.GetGlobalText(dbcGameResource.name_lang_id);
        RunePrefixStoneIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", dbcGameResource.icon_big);
        // The count label appears only for more than one stone, as in "x5"; a single stone shows
        // just the icon.
        if (mDbcGuildShop.count > 1)
        {
            RunePrefixStoneCount.gameObject.SetActive(true);
            RunePrefixStoneCount.text = "x" + mDbcGuildShop.count;
        } else
        {
            RunePrefixStoneCount.gameObject.SetActive(false);
        }
        Description.text = DbcManager.GetGlobalText(dbcGameResource.desc_lang_id);

        ShopBuyLimitInfo limitInfo;
        // A missing purchase record or a limit type of none leaves Buy and Cancel visible;
        // reaching buy_limit_count leaves only OK.
        if (Data.PlayerDataMgr.User.SlotId2GuildShopBuyLimitInfo.TryGetValue(mDbcGuildShop.slot, out limitInfo))
        {
            if (mDbcGuildShop.buy_limit_type != commdef.BUY_LIMIT_TYPE.BLT_NONE &&
                limitInfo.BoughtTimes >= mDbcGuildShop.buy_limit_count)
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

    private void OnBuyClick()
    {
        GameUI.Close(DbcPanel.id);
        GameUI.Open(garravex.PanelId.guild_shop_buy_confirm, mDbcGuildShop);
    }

    private void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }

    private void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
