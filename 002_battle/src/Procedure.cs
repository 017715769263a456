/// <summary>
/// 过程类
/// </summary>
public abstract class Procedure
{
    /// <summary>
    /// One record for each bus collects this procedure's registrations, so End can drop them all
    /// together.
    /// </summary>
    private EventRecord mGlobalEventRecord = new EventRecord(GlobalEvent.GetRegister());
    private EventRecord mProtocolEventRecord = new EventRecord(ProtocolEvent.GetRegister());

    /// <summary>
    /// Fallback for a procedure that is collected without End having run; the finalizer runs
    /// whenever the garbage collector gets to it.
    /// </summary>
    ~Procedure()
    {
        mGlobalEventRecord.UnregisterAll();
        mProtocolEventRecord.UnregisterAll();
    }

    /// <summary>
    ///     开始过程
    /// </summary>
    public void Start()
    {
        // Procedure is not a MonoBehaviour, so Start, Update and End run only when its owner calls
        // them.
        OnStart();
    }

    /// <summary>
    ///     结束过程
    /// </summary>
    public void End()
    {
        OnEnd();
        // OnEnd runs before the records are cleared, so handlers stay registered while it runs.
        mGlobalEventRecord.UnregisterAll();
        mProtocolEventRecord.UnregisterAll();
    }

    /// <summary>
    ///     每帧更新一次该过程
    /// </summary>
    public void Update()
    {
        OnUpdate();
    }

    /// <summary>
    ///     开始过程
    /// </summary>
    protected abstract void OnStart();

    /// <summary>
    ///     结束过程
    /// </summary>
    protected abstract void OnEnd();

    /// <summary>
    ///     每帧更新一次该过程
    /// </summary>
    protected abstract void OnUpdate();

    /// <summary>
    /// GameEvent values are cast to int because the records are keyed by int ids.
    /// </summary>
    protected void RegisterGlobalEvent(GameEvent eventId, Callback handler)
    {
        mGlobalEventRecord.Register((int)eventId, handler);
    }

    protected void RegisterGlobalEvent<T>(GameEvent eventId, Callback<T> handler)
    {
        mGlobalEventRecord.Register((int)eventId, handler);
    }

    protected void RegisterGlobalEvent<T, U>(GameEvent eventId, Callback<T, U> handler)
    {
        mGlobalEventRecord.Register((int)eventId, handler);
    }

    protected void RegisterGlobalEvent<T, U, V>(GameEvent eventId, Callback<T, U, V> handler)
    {
        mGlobalEventRecord.Register((int)eventId, handler);
    }

    protected void UnregisterGlobalEvent(GameEvent eventId)
    {
        mGlobalEventRecord.Unregister((int)eventId);
    }

    /// <summary>
    /// Unlike MonoBehaviourEx, a procedure can also register a protocol handler that takes no
    /// argument.
    /// </summary>
    protected void RegisterProtocolEvent(pb.OPCODE opcode, Callback handler)
    {
        mProtocolEventRecord.Register((int)opcode, handler);
    }

    protected void RegisterProtocolEvent<T>(pb.OPCODE opcode, Callback<T> handler)
    {
        mProtocolEventRecord.Register((int)opcode, handler);
    }

    protected void UnregisterProtocolEvent(pb.OPCODE opcode)
    {
        mProtocolEventRecord.Unregister((int)opcode);
    }
}
