/// <summary>
/// Where the guild battle week stands for the player's guild.
/// </summary>
public enum GuildBattleState
{
    not_startup = 0,
    enroll,
    can_surrender,
    can_settle,
    weekly_settle,
}
