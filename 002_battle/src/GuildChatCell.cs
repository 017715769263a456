/*
 * Renders one guild chat entry. It hides every sub-cell, shows the one that matches the message
 * type, fills it, and sets LayoutElement.preferredHeight from it so the list can size the row.
 * Notice and text rows use content height plus 5; card, rune, tower and secret rows use their
 * button image height.
 */
using System;
using pb;
using Debugger = UnityEngine.Debugger;

/// <summary>
/// Adds a gray text sub-cell, used for history guild text, to the sub-cells it inherits.
/// </summary>
public class GuildChatCell : ChatCell
{
    #region Inspector属性
    public ChatCellText CellTextGray = null;
    #endregion

    #region 接口
    public void Refresh(ChatMessage chatMsg)
    {
        // Everything is hidden first, so a reused cell never shows a sub-cell left over from its
        // previous message.
        CellNotice.gameObject.SetActive(false);
        CellTextGuild.gameObject.SetActive(false);
        CellTextGray.gameObject.SetActive(false);
        CellCardSummon.gameObject.SetActive(false);
        CellCardEvolve.gameObject.SetActive(false);
        CellRuneMaxLevel.gameObject.SetActive(false);
        CellTower100Clear.gameObject.SetActive(false);
        CellSecretGain.gameObject.SetActive(false);
        CellSecretOpen.gameObject.SetActive(false);
        // A type with no case here, such as chat_server_connect_failed, leaves every sub-cell
        // hidden and preferredHeight at whatever value it held before.
        switch (chatMsg.Type)
        {
            // System notices and guild battle and duel results share the notice sub-cell; its text
            // comes from common.Logic.GetChatNotice.
            case ChatMessageType.enter_general_channel:
            case ChatMessageType.enter_guild_channel:
            case ChatMessageType.chat_server_disconnected:
            case ChatMessageType.guild_battle_start:
            case ChatMessageType.guild_battle_victory:
            case ChatMessageType.guild_battle_defeated:
            case ChatMessageType.guild_duel_start:
            case ChatMessageType.guild_duel_win:
            case ChatMessageType.guild_duel_lose:
            case ChatMessageType.guild_duel_draw:
                {
                    CellNotice.gameObject.SetActive(true);
                    CellNotice.Refresh(common.Logic.GetChatNotice(chatMsg));
                    // The 5 is padding added to content height; for example, content 40 gives a
                    // row height of 45.
                    LayoutElement.preferredHeight = CellNotice.Content.preferredHeight + 5;
                }
                break;
            case ChatMessageType.guild_text:
                {
                    // History text goes to the gray cell along with its timestamp; live text goes
                    // to the guild cell with the flag false and time 0.
                    if (chatMsg.IsHistory)
                    {
                        CellTextGray.gameObject.SetActive(true);
                        CellTextGray.Refresh(chatMsg.UserId, chatMsg.UserName, chatMsg.Text, true, chatMsg.TimeUtc);
                        LayoutElement.preferredHeight = CellTextGray.Content.preferredHeight + 5;
                    }
                    else
                    {
                        CellTextGuild.gameObject.SetActive(true);
                        CellTextGuild.Refresh(chatMsg.UserId, chatMsg.UserName, chatMsg.Text, false, 0);
                        LayoutElement.preferredHeight = CellTextGuild.Content.preferredHeight + 5;
                    }
                }
                break;
            case ChatMessageType.summon_born_star_5:
                {
                    CellCardSummon.gameObject.SetActive(true);
                    CellCardSummon.Refresh(chatMsg.UserName, chatMsg.Card.TemplateId, chatMsg.Card.Awakened, chatMsg.IsHistory, chatMsg.TimeUtc);
                    // Card rows take their height from the card button image, not from text
                    // content.
                    LayoutElement.preferredHeight = CellCardSummon.CardBtn.image.preferredHeight;
                }
                break;
            case ChatMessageType.card_star_max:
                {
                    CellCardEvolve.gameObject.SetActive(true);
                    CellCardEvolve.Refresh(chatMsg.UserName, chatMsg.Card.TemplateId, chatMsg.Card.Awakened, chatMsg.IsHistory, chatMsg.TimeUtc);
                    LayoutElement.preferredHeight = CellCardEvolve.CardBtn.image.preferredHeight;
                }
                break;
            case ChatMessageType.rune_level_max:
                {
                    CellRuneMaxLevel.gameObject.SetActive(true);
                    CellRuneMaxLevel.Refresh(chatMsg.UserName, chatMsg.Rune, chatMsg.IsHistory, chatMsg.TimeUtc);
                    LayoutElement.preferredHeight = CellRuneMaxLevel.RuneBtn.image.preferredHeight;
                }
                break;
            case ChatMessageType.tower_100_normal_clear:
                {
                    CellTower100Clear.gameObject.SetActive(true);
                    // Normal and hard tower clears reuse one sub-cell and differ only in the
                    // difficulty passed.
                    CellTower100Clear.Refresh(chatMsg.UserName, commdef.TOWER_DIFFICULTY.TD_NORMAL, chatMsg.IsHistory, chatMsg.TimeUtc);
                    LayoutElement.preferredHeight = CellTower100Clear.TowerBtn.image.preferredHeight;
                }
                break;
            case ChatMessageType.tower_100_hard_clear:
                {
                    CellTower100Clear.gameObject.SetActive(true);
                    CellTower100Clear.Refresh(chatMsg.UserName, commdef.TOWER_DIFFICULTY.TD_HARD, chatMsg.IsHistory, chatMsg.TimeUtc);
                    LayoutElement.preferredHeight = CellTower100Clear.TowerBtn.image.preferredHeight;
                }
                break;
            case ChatMessageType.gain_secret_ticket:
                {
                    CellSecretGain.gameObject.SetActive(true);
                    // Secret rows pass the card template id but no awakened flag.
                    CellSecretGain.Refresh(chatMsg.UserName, chatMsg.Card.TemplateId, chatMsg.IsHistory, chatMsg.TimeUtc);
                    LayoutElement.preferredHeight = CellSecretGain.CardPieceBtn.image.preferredHeight;
                }
                break;
            case ChatMessageType.open_secret:
                {
                    CellSecretOpen.gameObject.SetActive(true);
                    CellSecretOpen.Refresh(chatMsg.UserName, chatMsg.Card.TemplateId, chatMsg.IsHistory, chatMsg.TimeUtc);
                    LayoutElement.preferredHeight = CellSecretGain.CardPieceBtn.image.preferredHeight;
                }
                break;
        }  
    }
    #endregion
}
