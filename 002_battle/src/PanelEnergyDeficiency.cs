/*
 * Confirm popup for too little energy. OK closes it and opens the diamond shop, or switches an
 * already open shop panel to its diamond tab. Cancel only closes it.
 */
using garravex;
using UnityEngine;

public class PanelEnergyDeficiency : PanelConfirm
{
    protected override void OnBegin()
    {
        SetContent(DbcManager.GetUIText(UIText.popup_energy_not_enough));
    }

    protected override void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);
        
        PanelShop panelShop = GameUI.Get(PanelId.shop) as PanelShop;
        if (null == panelShop)
        {
            GameUI.Open(PanelId.diamond_shop);
        }
        else
        {
            panelShop.SwitchTable(PanelTableId.shop_panel_table_diamond);
        }
    }

    protected override void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
