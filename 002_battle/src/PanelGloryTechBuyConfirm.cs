/*
 * Confirms buying the next level of a glory tech. The price shown and checked is that of the level
 * one above the player's current level, and a missing level entry counts as 0. On OK the panel
 * closes itself. It then alerts if glory is short, or else sends a tech buy request with the tech
 * id.
 */
using UnityEngine;

public class PanelGloryTechBuyConfirm : PanelConfirm
{
    private garravex.GloryTech mDbcGloryTech;

    public PanelGloryTechBuyConfirm()
    {
    }

    protected override void OnBegin()
    {
        this.InvokeArgs<garravex.GloryTech>(OnOpen);
    }

    private void OnOpen(garravex.GloryTech dbcGloryTech)
    {
        mDbcGloryTech = dbcGloryTech;

        int currentLevel;
        Data.PlayerDataMgr.User.GloryTechId2Level.TryGetValue(mDbcGloryTech.id, out currentLevel);
        garravex.GloryTechLevel dbcGloryTechLevel = DbcManager.GetGloryTechLevel(mDbcGloryTech.id, currentLevel + 1);
        SetContent(string.Format(DbcManager.GetUIText(garravex.UIText.popup_buy_with_glory), dbcGloryTechLevel.price));
    }

    protected override void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);

        // The level is read again here rather than stored, so the price check uses the level held
        // when OK is pressed.
        int currentLevel;
        Data.PlayerDataMgr.User.GloryTechId2Level.TryGetValue(mDbcGloryTech.id, out currentLevel);
        garravex.GloryTechLevel dbcGloryTechLevel = DbcManager.GetGloryTechLevel(mDbcGloryTech.id, currentLevel + 1);

        if (Data.PlayerDataMgr.User.BaseAttr.Glory < dbcGloryTechLevel.price)
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_glory_not_enough));
            return;
        }

        Session.SendMessage(pb.OPCODE.SHOP_C_TECH_BUY, new pb.shop.C_TECH_BUY()
        {
            tech_id = mDbcGloryTech.id
        });
    }

    protected override void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
