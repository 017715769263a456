/*
 * Confirmation popup shown before a rune is engraved onto a card. OnBegin sets the hint text and
 * receives the card and rune ids through OnOpen. Confirming closes the popup and sends the engrave
 * request with those ids, while cancel only closes it.
 */
using static Data;
using garravex;
using UnityEngine.UI;
using pb;
using pb.rune;
using UnityEngine;
using commdef;

public class PanelEngraveRuneConfirm : PanelConfirm
{
    int mCardId;
    int mRuneId;

    protected override void OnBegin()
    {
        // 设置文本
        SetContent(DbcManager.GetUIText(UIText.popup_engrave_rune_bind_hint));
        this.InvokeArgs<int, int>(OnOpen);
    }

    void OnOpen(int cardId, int runeId)
    {
        mCardId = cardId;
        mRuneId = runeId;
    }

    protected override void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);

        // 发送镶嵌符文协议
        Session.SendMessage(OPCODE.RUNE_C_ENGRAVE, new C_ENGRAVE()
        {
            card_id = mCardId,
            rune_id = mRuneId
        });
    }

    protected override void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
