/// <summary>
/// Kinds of chat line: players' text, the server's announcements, and the client's own notices.
/// </summary>
public enum ChatMessageType
{
    general_text = 0,
    guild_text,
    gm,
    summon_born_star_5,
    card_star_max,
    rune_level_max,
    gain_secret_ticket,
    open_secret,
    tower_100_normal_clear,
    tower_100_hard_clear,
    guild_battle_start,
    guild_battle_victory,
    guild_battle_defeated,
    guild_duel_start,
    guild_duel_win,
    guild_duel_lose,
    guild_duel_draw,
    chat_server_disconnected,
    chat_server_connect_failed,
    enter_general_channel,
    enter_guild_channel,
}
