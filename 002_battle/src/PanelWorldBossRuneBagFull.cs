/*
 * Confirm dialog warning that the rune bag is full. OK closes every panel and opens the formation
 * screen, while Cancel closes only this dialog.
 */
using garravex;

// 世界守护者背包已满界面
public class PanelWorldBossRuneBagFull : PanelConfirm
{
    protected override void OnBegin()
    {
        SetContent(DbcManager.GetUIText(UIText.popup_rune_bag_full_cannot_get_rune));
    }

    protected override void OnOkClick()
    {
        GameUI.CloseAll();
        GameUI.Open(PanelId.world_boss_formation);
    }

    protected override void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
