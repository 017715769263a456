/*
 * Confirmation popup for taking a rune out of one slot of a card in storage. When opened it gets a
 * card id and slot and looks the card up in CardId2StorageCardInfo. The price shown is zero while
 * removal is free; otherwise it is the star-based remove_cost from the RuneUp table. OK closes the
 * popup, then refuses if the rune bag is full or gold is short, and otherwise sends
 * RUNE_C_STORAGE_REMOVE.
 */
using UnityEngine;
using UnityEngine.UI;
using static Data;
using pb;

using Object = UnityEngine.Object;

public class PanelRemoveStorageCardRuneConfirm : PanelConfirm
{
    int mCardId;
    commdef.RUNE_SLOT mSlotId;

    protected override void OnBegin()
    {
        // The handler recomputes the price from player data on each activity update, since the
        // free-removal flag may change while the popup is shown.
        RegisterProtocolEvent<activity.S_GAME_ACTIVITY_UPDATE>(OPCODE.ACTIVITY_S_GAME_ACTIVITY_UPDATE, OnGameActivityUpdate);

        InvokeArgs<int, commdef.RUNE_SLOT>(OnOpen);
    }

    void OnOpen(int cardId, commdef.RUNE_SLOT slotId)
    {
        mCardId = cardId;
        mSlotId = slotId;
        // The message is never read, so null is passed to render the first text.
        OnGameActivityUpdate(null);
    }

    void OnGameActivityUpdate(activity.S_GAME_ACTIVITY_UPDATE msg)
    {
        int cost;
        if (PlayerDataMgr.User.FreeMark.IsRuneRemoveFree)
        {
            cost = 0;
        }
        else
        {
            CardInfo cardInfo = PlayerDataMgr.User.CardId2StorageCardInfo[mCardId];
            RuneInfo runeInfo = cardInfo.RuneSlotId2RuneInfo[mSlotId];
            garravex.RuneUp runeUp = DbcManager.GetRuneUp(runeInfo.Data.Star);
            cost = runeUp.remove_cost;
        }
        SetContent(string.Format(DbcManager.GetUIText(garravex.UIText.popup_remove_rune), cost));
    }

    protected override void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);

        garravex.Config config = DbcManager.GetConfig();

        // The removed rune's destination is not chosen here, but the bag limit is still checked:
        // at 100 of a limit of 100 the alert shows and nothing is sent.
        if (common.Logic.GetBagRuneCount() >= config.rune_bag_capacity_limit)
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_rune_bag_full));
            return;
        }

        CardInfo cardInfo = PlayerDataMgr.User.CardId2StorageCardInfo[mCardId];
        RuneInfo runeInfo = cardInfo.RuneSlotId2RuneInfo[mSlotId];

        if (!PlayerDataMgr.User.FreeMark.IsRuneRemoveFree)
        {
            garravex.RuneUp runeUp = DbcManager.GetRuneUp(runeInfo.Data.Star);
            if (PlayerDataMgr.User.BaseAttr.Gold < runeUp.remove_cost)
            {
                GameUI.Open(garravex.PanelId.gold_deficiency);
                return;
            }
        }

        Session.SendMessage(OPCODE.RUNE_C_STORAGE_REMOVE, new rune.C_STORAGE_REMOVE { card_id = mCardId, slot = runeInfo.Data.SlotId });

        // The selling sound plays only when gold was charged.
        if (!PlayerDataMgr.User.FreeMark.IsRuneRemoveFree)
        {
            SeManager.Play(PlayerDataMgr.Config.SeComSell);
        }
    }

    protected override void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
