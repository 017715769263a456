/*
 * Confirmation popup for taking a rune out of one slot of a bag card. It receives a card id and
 * slot when opened, then shows the removal price: zero while the free-removal flag is set,
 * otherwise the remove_cost for the rune's star from the RuneUp table. On OK it checks that the
 * rune bag has room and that the player has enough gold before sending RUNE_C_REMOVE.
 */
using UnityEngine;
using UnityEngine.UI;
using static Data;
using pb;

using Object = UnityEngine.Object;

public class PanelRemoveBagCardRuneConfirm : PanelConfirm
{
    int mCardId;
    commdef.RUNE_SLOT mSlotId;

    protected override void OnBegin()
    {
        // The text is rebuilt on each activity update because the free-removal flag can change
        // while the popup is open.
        RegisterProtocolEvent<activity.S_GAME_ACTIVITY_UPDATE>(OPCODE.ACTIVITY_S_GAME_ACTIVITY_UPDATE, OnGameActivityUpdate);

        InvokeArgs<int, commdef.RUNE_SLOT>(OnOpen);
    }

    void OnOpen(int cardId, commdef.RUNE_SLOT slotId)
    {
        mCardId = cardId;
        mSlotId = slotId;
        // The message argument is never read, so passing null just forces the first render of the
        // price.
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
	        CardInfo cardInfo = PlayerDataMgr.User.CardId2BagCardInfo[mCardId];
		    RuneInfo runeInfo = cardInfo.RuneSlotId2RuneInfo[mSlotId];
	        garravex.RuneUp runeUp = DbcManager.GetRuneUp(runeInfo.Data.Star);
		    cost = runeUp.remove_cost;
        }
        SetContent(string.Format(DbcManager.GetUIText(garravex.UIText.popup_remove_rune), cost));
    }

    protected override void OnOkClick()
    {
        // The popup closes before any check, so a failed check shows its alert or gold panel in
        // place of this popup.
        GameUI.Close(DbcPanel.id);

        garravex.Config config = DbcManager.GetConfig();

        // If the bag count has already reached rune_bag_capacity_limit, for example 100 of 100,
        // the removal is refused.
        if (common.Logic.GetBagRuneCount() >= config.rune_bag_capacity_limit)
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_rune_bag_full));
            return;
        }

		CardInfo cardInfo = PlayerDataMgr.User.CardId2BagCardInfo[mCardId];
		RuneInfo runeInfo = cardInfo.RuneSlotId2RuneInfo[mSlotId];

        // The gold check runs only when removal is not free.
        if (!PlayerDataMgr.User.FreeMark.IsRuneRemoveFree)
        {
	        garravex.RuneUp runeUp = DbcManager.GetRuneUp(runeInfo.Data.Star);
            if (PlayerDataMgr.User.BaseAttr.Gold < runeUp.remove_cost)
            {
                GameUI.Open(garravex.PanelId.gold_deficiency);
                return;
            }
        }

        Session.SendMessage(OPCODE.RUNE_C_REMOVE, new rune.C_REMOVE {card_id = mCardId, slot = runeInfo.Data.SlotId });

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
