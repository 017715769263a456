/*
 * Inbox popup that takes its title from its panel table entry, wires its close button and opens on
 * the inbox table tab.
 */
using UnityEngine.UI;

public class PanelInbox : PanelSheetPopupLarge
{
    public Text PanelName;

    public Button CloseBtn;

    protected override void OnPreStart()
    {
        PanelName.text = DbcManager.GetGlobalText(base.mDbcPanel.name_lang_id);
    }

    protected override void OnBegin()
    {
        CloseBtn.onClick.AddListener(OnCloseClick);
        SetTableOn(garravex.PanelTableId.mail_panel_table_inbox);
    }

    private void OnCloseClick()
    {
        GameUI.Close(base.DbcPanel.id);
    }
}
