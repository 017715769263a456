/*
 * Confirms buying the next guild tech level. The price shown and checked is that of level
 * current+1 from GetGuildTechLevel, and a missing level entry is taken as 0, so a new tech costs
 * its level 1 price. OK closes the panel, then alerts if guild points fall short or sends a guild
 * tech buy request carrying the tech id.
 */
using UnityEngine;

public class PanelGuildTechBuyConfirm : PanelConfirm
{
    private garravex.GloryTech mDbcGuildTech;

    public PanelGuildTechBuyConfirm()
    {
    }

    protected override void OnBegin()
    {
        this.InvokeArgs<garravex.GloryTech>(OnOpen);
    }

    private void OnOpen(garravex.GloryTech dbcGuildTech)
    {
        mDbcGuildTech = dbcGuildTech;

        int currentLevel;
        Data.PlayerDataMgr.User.GuildTechId2Level.TryGetValue(mDbcGuildTech.id, out currentLevel);
        garravex.GuildTechLevel dbcGuildTechLevel = DbcManager.GetGuildTechLevel(mDbcGuildTech.id, currentLevel + 1);
        SetContent(string.Format(DbcManager.GetUIText(garravex.UIText.popup_buy_with_guild_point), dbcGuildTechLevel.price));
    }

    protected override void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);

        int currentLevel;
        // Re-reading the level at click time keeps the price check tied to the level held at that
        // moment.
        Data.PlayerDataMgr.User.GuildTechId2Level.TryGetValue(mDbcGuildTech.id, out currentLevel);
        garravex.GuildTechLevel dbcGuildTechLevel = DbcManager.GetGuildTechLevel(mDbcGuildTech.id, currentLevel + 1);

        if (Data.PlayerDataMgr.User.BaseAttr.GuildPoint < dbcGuildTechLevel.price)
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_guild_point_not_enough));
            return;
        }

        Session.SendMessage(pb.OPCODE.SHOP_C_GUILD_TECH_BUY, new pb.shop.C_GUILD_TECH_BUY()
        {
            tech_id = mDbcGuildTech.id
        });
    }

    protected override void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
