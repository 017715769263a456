/*
 * Popup for a gold shortage whose OK button sends the player toward diamond purchases and whose
 * Cancel button only closes it.
 */
using garravex;

public class PanelGoldDeficiency : PanelConfirm
{
    protected override void OnBegin()
    {
        SetContent(DbcManager.GetUIText(UIText.popup_gold_not_enough));
    }

    protected override void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);

        // If the shop panel is already open, only its tab is switched to diamonds; otherwise the
        // standalone diamond shop opens.
        PanelShop mPanelShop = GameUI.Get(PanelId.shop) as PanelShop;
        if (null == mPanelShop)
        {
            GameUI.Open(PanelId.diamond_shop);
        }
        else
        {
            mPanelShop.SwitchTable(PanelTableId.shop_panel_table_diamond);
        }
    }

    protected override void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
