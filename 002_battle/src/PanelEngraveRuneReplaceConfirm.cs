/*
 * Confirmation popup for engraving a rune over one already in its slot, with up to two rounds of
 * prompting. The third open argument picks both the hint text and what OK does. In the first
 * round, OK looks at the rune already in the target slot and either reopens this panel with the
 * flag set to true or sends the engrave request at once. In the second round, OK sends the request
 * directly.
 */
using static Data;
using garravex;
using UnityEngine.UI;
using pb;
using pb.rune;
using UnityEngine;
using common;
using commdef;

public class PanelEngraveRuneReplaceConfirm : PanelConfirm
{
    int mCardId;
    int mRuneId;
    bool mHintAgain;

    protected override void OnBegin()
    {
        this.InvokeArgs<int, int, bool>(OnOpen);
    }

    void OnOpen(int cardId, int runeId, bool hintAgain)
    {
        mCardId = cardId;
        mRuneId = runeId;
        mHintAgain = hintAgain;
        SetContent(hintAgain ?
            DbcManager.GetUIText(UIText.popup_engrave_rune_replace_hint_2) :
            DbcManager.GetUIText(UIText.popup_engrave_rune_replace_hint_1));
    }

    protected override void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);

        if (mHintAgain)
        {
            Session.SendMessage(OPCODE.RUNE_C_ENGRAVE, new C_ENGRAVE
            {
                card_id = mCardId,
                rune_id = mRuneId
            });
        }
        else
        {
            // The new rune's slot id selects which of the card's runes would be replaced. For
            // example, an existing rune at star 4 and level 9 still triggers the second prompt,
            // while star 4 and level 8 engraves at once.
            RuneInfo engraveRune = Logic.GetBagRune(mRuneId);
            CardInfo cardInfo;
            PlayerDataMgr.User.CardId2BagCardInfo.TryGetValue(mCardId, out cardInfo);
            RuneInfo originalRune;
            cardInfo.RuneSlotId2RuneInfo.TryGetValue(engraveRune.Data.SlotId, out originalRune);
            // 原先的符文星级不低于5，或是等级不低于9，才需要覆盖提示
            if (originalRune.Data.Star >= 5 ||
                originalRune.Data.Level >= 9)
            {
                GameUI.Open(PanelId.engrave_rune_replace, mCardId, mRuneId, true);
            }
            else
            {
                Session.SendMessage(OPCODE.RUNE_C_ENGRAVE, new C_ENGRAVE
                {
                    card_id = mCardId,
                    rune_id = mRuneId
                });
            }
        }
    }

    protected override void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
