/// <summary>
/// A defender's building by its remaining hp. The value ends the name of its background sprite
/// (icon_guild_battle_building_state_N).
/// </summary>
public enum GuildBattleBuildingState
{
    green = 0,
    yellow,
    red,
    ruin,
    left,
}
