/*
 * Fills a large popup with its table title and the guide-end subtitle, instruction and five system
 * names from the UI text table. It closes the popup through GameUI when OK is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PanelExploreStart : PanelPopupLarge
{
    public Text PanelName;
    public Text SecondaryName;
    public Text[] SystemName;
    public Text Instruction;
    public Button OkBtn;
    public Text OkBtnName;

    protected override void OnPreStart()
    {
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);
        SecondaryName.text = DbcManager.GetUIText(garravex.UIText.text_newbie_guide_end_title);
        Instruction.text = DbcManager.GetUIText(garravex.UIText.text_newbie_guide_end_instruction);

        // Exactly five names are fetched; how many are shown depends on the SystemName labels.
        string[] systemNameList = new string[] {
            DbcManager.GetUIText(garravex.UIText.text_newbie_guide_end_system_name_1),
            DbcManager.GetUIText(garravex.UIText.text_newbie_guide_end_system_name_2),
            DbcManager.GetUIText(garravex.UIText.text_newbie_guide_end_system_name_3),
            DbcManager.GetUIText(garravex.UIText.text_newbie_guide_end_system_name_4),
            DbcManager.GetUIText(garravex.UIText.text_newbie_guide_end_system_name_5),
        };
        // Labels up to the fifth get a name and are shown, extra labels are hidden, and names
        // beyond the label count are dropped. Example: seven labels show five and hide two.
        for (int i = 0; i < SystemName.Length; ++i)
        {
            if(i < systemNameList.Length)
            {
                SystemName[i].gameObject.SetActive(true);
                SystemName[i].text = systemNameList[i];
            }
            else
            {
                SystemName[i].gameObject.SetActive(false);
            }
        }
    }

    protected override void OnStart()
    {
        OkBtn.onClick.AddListener(OnOkClick);
    }

    private void OnOkClick()
    {
        // OK closes this panel by the id of its table row.
        GameUI.Close(DbcPanel.id);
    }
}
