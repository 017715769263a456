/// <summary>
/// Chat channels: general, the zero default, and guild.
/// </summary>
public enum ChatChannelType
{
    general = 0,
    guild,
}
