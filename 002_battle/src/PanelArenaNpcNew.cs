/*
 * Small popup announcing a new arena NPC. OnStart reads an int NPC id from the panel arguments and
 * formats that NPC's name into the popup text; the OK button closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using garravex;

public class PanelArenaNpcNew : PanelPopupLittle
{
    public Text Content = null;
    public Button OkBtn = null;
    public Text OkBtnName = null;

    protected override void OnStart()
    {
        OkBtnName.text = DbcManager.GetUIText(UITextTitle.btn_ok);

        OkBtn.onClick.AddListener(OnOkClick);

        InvokeArgs<int>(OnOpen);
    }

    private void OnOpen(int npcId)
    {
        ArenaNpc npc = DbcManager.GetArenaNpc(npcId);
        Content.text = string.Format(DbcManager.GetUIText(UIText.popup_new_arena_npc), DbcManager.GetGlobalText(npc.name_lang_id));

        // Text wider than its rect switches to left alignment; shorter text keeps the alignment
        // set on the component.
        if (Content.preferredWidth > Content.rectTransform.rect.width)
        {
            Content.alignment = TextAnchor.MiddleLeft;
        }
    }

    private void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
