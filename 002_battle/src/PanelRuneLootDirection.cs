/*
 * A popup listing where runes drop. Each text row pairs a battle name from chapter 1 with a
 * formatted rune slot label, and rows beyond that chapter's battle count are hidden. The OK button
 * closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using garravex;

public class PanelRuneLootDirection : PanelPopupLarge
{
    public Text PanelName;
    public Text[] RuneSlotLootPlace;
    public Button OkBtn;
    public Text OkBtnName;

    protected override void OnPreStart()
    {
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);

        OkBtnName.text = DbcManager.GetUIText(UITextTitle.btn_ok);

        int chapterID = 1;
        string runeDropPosText = DbcManager.GetUIText(UIText.text_rune_slot);
        Chapter dbcChapter = DbcManager.GetChapter(chapterID);
        // There are more rows than battles when RuneSlotLootPlace is longer than
        // battle_name_lang_id; the extra rows are hidden.
        for (int i = 0; i < RuneSlotLootPlace.Length; i++)
        {
            if (i < dbcChapter.battle_name_lang_id.Length)
            {
                RuneSlotLootPlace[i].gameObject.SetActive(true);
                // For example, i = 0 yields "1. " plus the first battle name, then " > ", then
                // runeDropPosText with {0} set to 1.
                RuneSlotLootPlace[i].text = string.Format("{0}. {1}", i + 1, DbcManager.GetGlobalText(dbcChapter.battle_name_lang_id[i]))
                    + " > "
                    + string.Format(runeDropPosText, i + 1);
            }
            else
            {
                RuneSlotLootPlace[i].gameObject.SetActive(false);
            }
        }
    }

    protected override void OnStart()
    {
        OkBtn.onClick.AddListener(OnOkClick);
    }

    void OnOkClick()
    {
        // Closes by this panel's own id from its DbcPanel row.
        GameUI.Close(DbcPanel.id);
    }
}
