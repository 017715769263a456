/// <summary>
/// The panels' sorting layers, bottom to top, as their order starts in sorting_layer_config rise.
/// </summary>
public enum SortingLayer
{
    normal = 0,
    newbie,
    battle_mini_chat,
    chat,
    alert,
    prompt,
}
