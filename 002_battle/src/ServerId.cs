/// <summary>
/// Server regions. Values at or below 0 (nil) or from max on are not a region; the list runs from us to max.
/// </summary>
public enum ServerId
{
    nil = 0,
    us = 1,
    cn = 2,
    max = 3,
}
