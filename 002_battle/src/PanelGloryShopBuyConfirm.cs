/*
 * Asks the player to confirm buying a glory shop entry and shows its price in glory. On OK it
 * sends a glory shop buy request for the entry's slot, unless the player's glory is below the
 * price. The entry arrives as the panel's open argument in OnBegin.
 */
using UnityEngine;

public class PanelGloryShopBuyConfirm : PanelConfirm
{
    private garravex.GloryShop mDbcGloryShop;

    public PanelGloryShopBuyConfirm()
    {
    }

    protected override void OnBegin()
    {
        this.InvokeArgs<garravex.GloryShop>(OnOpen);
    }

    private void OnOpen(garravex.GloryShop dbcGloryShop)
    {
        mDbcGloryShop = dbcGloryShop;
        SetContent(string.Format(DbcManager.GetUIText(garravex.UIText.popup_buy_with_glory), mDbcGloryShop.price));
    }

    protected override void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);

        // Equal amounts pass, so 100 glory against a price of 100 sends the request.
        if (Data.PlayerDataMgr.User.BaseAttr.Glory < mDbcGloryShop.price)
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_glory_not_enough));
            return;
        }

        Session.SendMessage(pb.OPCODE.SHOP_C_GLORY_SHOP_BUY, new pb.shop.C_GLORY_SHOP_BUY()
        {
            slot = mDbcGloryShop.slot
        });
    }

    protected override void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
