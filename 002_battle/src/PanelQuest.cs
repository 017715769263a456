/*
 * Large sheet popup for quests. It sets its title from the panel record, wires the close button in
 * OnBegin, and opens on the quest table tab.
 */
using UnityEngine.Events;
using UnityEngine.UI;

public class PanelQuest : PanelSheetPopupLarge
{
    public Text PanelName;

    public Button CloseBtn;

    #region implements

    protected override void OnPreStart()
    {
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);
    }

    protected override void OnBegin()
    {
        CloseBtn.onClick.AddListener(OnCloseClick);

        // Chooses the quest tab as the one shown first.
        SetTableOn(garravex.PanelTableId.quest_panel_table_quest);
    }

    #endregion implements

    private void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
