/*
 * Confirm popup for too few diamonds. OK closes it and opens the pay shop, or switches an already
 * open shop panel to its recharge tab.
 */
using garravex;
using UnityEngine;

public class PanelDiamondDeficiency : PanelConfirm
{
    protected override void OnBegin()
    {
        SetContent(DbcManager.GetUIText(UIText.popup_diamond_not_enough));
    }

    protected override void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);

        PanelShop panelShop = GameUI.Get(PanelId.shop) as PanelShop;
        if (null == panelShop)
        {
            GameUI.Open(PanelId.pay_shop);
        }
        else
        {
            panelShop.SwitchTable(PanelTableId.shop_panel_table_recharge);
        }
    }

    protected override void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
