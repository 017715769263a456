/// <summary>
/// Global events. GlobalEvent's register has 11 slots, so every value stays below 11.
/// </summary>
public enum GameEvent
{
    PanelOpen = 0,
    PanelClose,
    SendMsg,
    RecvMsg,
    BattleProcedureStart,
    BattleProcedureEnd,
    NewbieStepCompleted,
    NewbieCompleted,
    RunePowerupSuccess,
    GeneralChatMsg,
    GuildChatMsg,
}
