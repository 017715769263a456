/*
 * Confirms a paid magic shop refresh whose diamond cost comes from the config; the cost is shown
 * in the content and checked on OK. If diamonds are short it opens the diamond deficiency panel.
 * Otherwise it sends a refresh request and plays the configured SeComSell sound.
 */
using UnityEngine;

public class PanelMagicShopRefreshConfirm : PanelConfirm
{
    public PanelMagicShopRefreshConfirm()
    {
    }

    protected override void OnBegin()
    {
        garravex.Config dbcConfig = DbcManager.GetConfig();
        SetContent(string.Format(DbcManager.GetUIText(garravex.UIText.popup_magic_shop_refresh_confirm), dbcConfig.magic_shop_refresh_cost));
    }

    protected override void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);

        garravex.Config dbcConfig = DbcManager.GetConfig();

        if (Data.PlayerDataMgr.User.BaseAttr.Diamond < dbcConfig.magic_shop_refresh_cost)
        {
            GameUI.Open(garravex.PanelId.diamond_deficiency);
            return;
        }
        Session.SendMessage(pb.OPCODE.SHOP_C_REFRESH_MAGIC_SHOP, new pb.shop.C_REFRESH_MAGIC_SHOP());
        SeManager.Play(Data.PlayerDataMgr.Config.SeComSell);
    }

    protected override void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
