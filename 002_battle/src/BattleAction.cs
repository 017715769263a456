/// <summary>
/// Kinds of action the battle replays from the server's action lists.
/// </summary>
public enum BattleActionType
{
    StageStart = 0,
    StageEnd,
    TurnStart,
    TurnEnd,
    BattleEnd,
    MatrixVerify,
    MatrixReset,
    GemFill,
    GemExchange,
    GemMatch,
    RunePrefixMatrix,
    SpellCast,
    DoAnything,
    SpellTargetSelect,
    Flutter,
    SoulRelease,
}

/// <summary>
/// One queued battle action: its kind, its data (a message object, a list, or a boxed id) and its
/// number in the list.
/// </summary>
public class BattleAction
{
    public BattleActionType ActionType;
    public object ActionData;
    public int Number;
}
