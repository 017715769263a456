/*
 * Shows a guild shop card entry. Buy and Cancel show until the slot's buy limit is reached, then
 * only OK. Buy first checks the card bag. When the bag is full it shows either a hard-limit alert
 * or the bag expansion panel and stops. Otherwise it opens the guild shop buy confirm panel with
 * the same entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelGuildShopBuyCard : PanelShopBuyCard
{
    private garravex.GuildShop mDbcGuildShop;

    public PanelGuildShopBuyCard()
    {
    }

    protected override void OnPreBegin()
    {
        this.InvokeArgs<garravex.GuildShop>(OnOpen);
    }

    protected override void OnBegin()
    {
    }

    private void OnOpen(garravex.GuildShop dbcGuildShop)
    {
        mDbcGuildShop = dbcGuildShop;

        // Only the rainbow-4 goods type fills the card detail here; other types leave it as it is.
        switch (mDbcGuildShop.goods_type)
        {
            case commdef.GUILD_SHOP_GOODS.GUILDSG_CARD_RAINBOW_4:
            {
                CardDetail.RefreshRainbowCard(4);
            }
            break;
            default:
                break;
        }

        ShopBuyLimitInfo limitInfo;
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

    protected override void OnBuyClick()
    {
        GameUI.Close(DbcPanel.id);

        // A card count at or above capacity means the bag is full, so 50 cards with a capacity of
        // 50 blocks the purchase. If capacity already reached the configured maximum, expansion is
        // not offered and only the alert shows.
        if (Data.PlayerDataMgr.User.CardId2BagCardInfo.Count >= Data.PlayerDataMgr.User.BaseAttr.BagCapacity)
        {
            garravex.Config dbcConfig = DbcManager.GetConfig();
            if (Data.PlayerDataMgr.User.BaseAttr.BagCapacity >= dbcConfig.card_bag_capacity_limit)
            {
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_card_bag_reach_limit));
            } else
            {
                GameUI.Open(garravex.PanelId.bag_full_expand);
            }

            return;
        }

        GameUI.Open(garravex.PanelId.guild_shop_buy_confirm, mDbcGuildShop);
    }
}
