/*
 * Confirms a guild shop purchase priced in guild points. OnBegin takes the entry and the content
 * shows its price. OK closes the panel, then either alerts when guild points are below the price
 * or sends a guild shop buy request for the entry's slot.
 */
using UnityEngine;

public class PanelGuildShopBuyConfirm : PanelConfirm
{
    private garravex.GuildShop mDbcGuildShop;

    public PanelGuildShopBuyConfirm()
    {
    }

    protected override void OnBegin()
    {
        this.InvokeArgs<garravex.GuildShop>(OnOpen);
    }

    private void OnOpen(garravex.GuildShop dbcGuildShop)
    {
        mDbcGuildShop = dbcGuildShop;
        SetContent(string.Format(DbcManager.GetUIText(garravex.UIText.popup_buy_with_guild_point), mDbcGuildShop.price));
    }

    protected override void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);

        if (Data.PlayerDataMgr.User.BaseAttr.GuildPoint < mDbcGuildShop.price)
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_guild_point_not_enough));
            return;
        }

        Session.SendMessage(pb.OPCODE.SHOP_C_GUILD_SHOP_BUY, new pb.shop.C_GUILD_SHOP_BUY()
        {
            slot = mDbcGuildShop.slot
        });
    }

    protected override void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
