/// <summary>
/// How the card list is shown. nil (the default) means not chosen, read as tile.
/// </summary>
public enum CardView
{
    nil = 0,
    tile,
    list,
}
