/// <summary>
/// Which cards the caster is drawn above while it charges or strikes.
/// </summary>
public enum CardSiblingType
{
    own_side_last_sibling = 0,
    another_side_last_sibling,
    both_side_last_sibling,
}
