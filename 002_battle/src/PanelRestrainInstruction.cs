/*
 * Fills a large popup with its table title, an OK label and four property restraint instruction
 * lines from the UI text table, and closes it through GameUI when OK is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PanelRestrainInstruction : PanelPopupLarge
{
    public Text PanelName;
    public Text[] RestrainInstruction;
    public Button OkBtn;
    public Text OkBtnName;

    protected override void OnPreStart()
    {
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);
        OkBtnName.text = DbcManager.GetUIText(garravex.UITextTitle.btn_ok);

        string[] restrainInstructionList = new string[] {
            DbcManager.GetUIText(garravex.UIText.text_property_restrain_instruction_1),
            DbcManager.GetUIText(garravex.UIText.text_property_restrain_instruction_2),
            DbcManager.GetUIText(garravex.UIText.text_property_restrain_instruction_3),
            DbcManager.GetUIText(garravex.UIText.text_property_restrain_instruction_4),
        };
        // Labels beyond the four lines are hidden, and lines beyond the label count are dropped.
        // Example: with three labels, the fourth line is not shown.
        for (int i = 0; i < RestrainInstruction.Length; ++i)
        {
            if (i < restrainInstructionList.Length)
            {
                RestrainInstruction[i].gameObject.SetActive(true);
                RestrainInstruction[i].text = restrainInstructionList[i];
            }
            else
            {
                RestrainInstruction[i].gameObject.SetActive(false);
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
