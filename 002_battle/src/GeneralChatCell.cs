/*
 * Fills one row of the general chat list from a ChatMessage: every sub-cell is hidden, then the
 * one matching the message type is shown, refreshed and used to size the row. Rows built mainly
 * from text take their height from the content text plus 5, while rows built around a button take
 * the button image's height. Only the two tower-clear types pass the message's history flag and
 * time, so only they can show a time-ago suffix.
 */
using UnityEngine;
using UnityEngine.UI;

using common;

public class GeneralChatCell : ChatCell
{
    public ChatCellGM CellGM;   
    public ChatCellWarning CellWarning;
    public ChatCellText CellTextGeneral;

    public void Refresh(ChatMessage chatMsg)
    {
        // All sub-cells are hidden first because one row is refreshed with messages of different
        // types, and a previous type's view would otherwise stay visible. A type with no case
        // below leaves every sub-cell hidden and the row height unchanged.
        CellGM.gameObject.SetActive(false);
        CellNotice.gameObject.SetActive(false);
        CellWarning.gameObject.SetActive(false);
        CellTextGeneral.gameObject.SetActive(false);
        CellTextGuild.gameObject.SetActive(false);
        CellCardSummon.gameObject.SetActive(false);
        CellCardEvolve.gameObject.SetActive(false);
        CellRuneMaxLevel.gameObject.SetActive(false);
        CellTower100Clear.gameObject.SetActive(false);
        CellSecretGain.gameObject.SetActive(false);
        CellSecretOpen.gameObject.SetActive(false);

        switch (chatMsg.Type)
        {
            case ChatMessageType.gm :
                CellGM.gameObject.SetActive(true);
                CellGM.Refresh(chatMsg.Text);
                // The height is set after Refresh so that preferredHeight reflects the new text;
                // for example, content with a preferred height of 60 gives a row of 65.
                LayoutElement.preferredHeight = CellGM.Content.preferredHeight + 5;
                break;
            case ChatMessageType.enter_general_channel :
            case ChatMessageType.enter_guild_channel :
            case ChatMessageType.chat_server_disconnected :
            case ChatMessageType.guild_battle_start:
            case ChatMessageType.guild_battle_victory:
            case ChatMessageType.guild_battle_defeated:
            case ChatMessageType.guild_duel_start:
            case ChatMessageType.guild_duel_win:
            case ChatMessageType.guild_duel_lose:
            case ChatMessageType.guild_duel_draw:
                CellNotice.gameObject.SetActive(true);
                // All these channel, connection, and guild battle or duel events share the notice
                // view, and Logic.GetChatNotice builds their text from the message.
                CellNotice.Refresh(Logic.GetChatNotice(chatMsg));
                LayoutElement.preferredHeight = CellNotice.Content.preferredHeight + 5;
                break;
            case ChatMessageType.chat_server_connect_failed :
                CellWarning.gameObject.SetActive(true);
                CellWarning.Refresh(Logic.GetChatNotice(chatMsg));
                LayoutElement.preferredHeight = CellWarning.Content.preferredHeight + 5;
                break;
            case ChatMessageType.general_text :
                CellTextGeneral.gameObject.SetActive(true);
                // General and guild text both use ChatCellText views, one declared in this class
                // and one inherited from ChatCell.
                CellTextGeneral.Refresh(chatMsg.UserId, chatMsg.UserName, chatMsg.Text);
                LayoutElement.preferredHeight = CellTextGeneral.Content.preferredHeight + 5;
                break;
            case ChatMessageType.guild_text :
                CellTextGuild.gameObject.SetActive(true);
                CellTextGuild.Refresh(chatMsg.UserId, chatMsg.UserName, chatMsg.Text);
                LayoutElement.preferredHeight = CellTextGuild.Content.preferredHeight + 5;
                break;
            case ChatMessageType.summon_born_star_5 :
                CellCardSummon.gameObject.SetActive(true);
                CellCardSummon.Refresh(chatMsg.UserName, chatMsg.Card.TemplateId, chatMsg.Card.Awakened);
                // Button rows take the height of the button's image rather than the text, so the
                // row height does not depend on the description.
                LayoutElement.preferredHeight = CellCardSummon.CardBtn.image.preferredHeight;
                break;
            case ChatMessageType.card_star_max :
                CellCardEvolve.gameObject.SetActive(true);
                CellCardEvolve.Refresh(chatMsg.UserName, chatMsg.Card.TemplateId, chatMsg.Card.Awakened);
                LayoutElement.preferredHeight = CellCardEvolve.CardBtn.image.preferredHeight;
                break;
            case ChatMessageType.rune_level_max :
                CellRuneMaxLevel.gameObject.SetActive(true);
                // The rune data object is passed through, and the cell keeps it for its click
                // handler.
                CellRuneMaxLevel.Refresh(chatMsg.UserName, chatMsg.Rune);
                LayoutElement.preferredHeight = CellRuneMaxLevel.RuneBtn.image.preferredHeight;
                break;
            case ChatMessageType.tower_100_normal_clear:
                CellTower100Clear.gameObject.SetActive(true);
                // IsHistory is passed as showTime, so only past messages get a time-ago suffix.
                CellTower100Clear.Refresh(chatMsg.UserName, commdef.TOWER_DIFFICULTY.TD_NORMAL, chatMsg.IsHistory, chatMsg.TimeUtc);
                LayoutElement.preferredHeight = CellTower100Clear.TowerBtn.image.preferredHeight;
                break;
            case ChatMessageType.tower_100_hard_clear:
                CellTower100Clear.gameObject.SetActive(true);
                CellTower100Clear.Refresh(chatMsg.UserName, commdef.TOWER_DIFFICULTY.TD_HARD, chatMsg.IsHistory, chatMsg.TimeUtc);
                LayoutElement.preferredHeight = CellTower100Clear.TowerBtn.image.preferredHeight;
                break;
            case ChatMessageType.gain_secret_ticket:
                CellSecretGain.gameObject.SetActive(true);
                // Secret rows use only the card template id; Awakened is not read.
                CellSecretGain.Refresh(chatMsg.UserName, chatMsg.Card.TemplateId);
                LayoutElement.preferredHeight = CellSecretGain.CardPieceBtn.image.preferredHeight;
                break;
            case ChatMessageType.open_secret:
                CellSecretOpen.gameObject.SetActive(true);
                CellSecretOpen.Refresh(chatMsg.UserName, chatMsg.Card.TemplateId);
                LayoutElement.preferredHeight = CellSecretOpen.CardPieceBtn.image.preferredHeight;
                break;
        }
    }
}
