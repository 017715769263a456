/*
 * Tabbed settings popup: it sets its title from the panel record, wires the close button, and
 * opens the setting tab when it begins.
 */
using UnityEngine;
using UnityEngine.UI;
using garravex;

public class PanelSetting : PanelSheetPopupLarge
{
    public Text PanelName;
    public Button CloseBtn;

    protected override void OnPreStart()
    {
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);
    }

    protected override void OnBegin()
    {
        CloseBtn.onClick.AddListener(OnCloseClick);
        SetTableOn(PanelTableId.setting_panel_table_setting);
    }

    private void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
