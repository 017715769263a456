/*
 * Base for components that listen on the global game event bus and on the network protocol bus,
 * keeping one EventRecord for each bus. Registrations go through these records. Disabling detaches
 * both records from their dispatchers and enabling attaches them again, while destruction
 * unregisters everything. Unity's own messages are private here, so subclasses override OnEnabled,
 * OnDisabled and OnDestroyed instead.
 */
using UnityEngine;

public abstract class MonoBehaviourEx : MonoBehaviour
{
    /// <summary>
    /// Field initializers run when the component is constructed, so both records exist before
    /// Unity's first OnEnable attaches them.
    /// </summary>
    private EventRecord mGlobalEventRecord = new EventRecord(GlobalEvent.GetRegister());
    private EventRecord mProtocolEventRecord = new EventRecord(ProtocolEvent.GetRegister());

    private void OnDestroy()
    {
        // Handlers are removed before OnDestroyed runs, so subclass cleanup runs with nothing left
        // registered on either bus.
        UnregisterAllEvent();
        OnDestroyed();
    }

    private void OnDisable()
    {
        mGlobalEventRecord.DetachFromDispatcher();
        mProtocolEventRecord.DetachFromDispatcher();
        OnDisabled();
    }

    private void OnEnable()
    {
        mGlobalEventRecord.AttachToDispatcher();
        mProtocolEventRecord.AttachToDispatcher();
        OnEnabled();
    }

    protected void UnregisterAllEvent()
    {
        mGlobalEventRecord.UnregisterAll();
        mProtocolEventRecord.UnregisterAll();
    }

    protected void RegisterGlobalEvent(GameEvent eventId, Callback handler)
    {
        // GameEvent values are cast to int because the records are keyed by int ids; the protocol
        // methods do the same with opcodes.
        mGlobalEventRecord.Register((int)eventId, handler);
    }

    protected void RegisterGlobalEvent<T0>(GameEvent eventId, Callback<T0> handler)
    {
        mGlobalEventRecord.Register<T0>((int)eventId, handler);
    }

    protected void RegisterGlobalEvent<T0, T1>(GameEvent eventId, Callback<T0, T1> handler)
    {
        mGlobalEventRecord.Register<T0, T1>((int)eventId, handler);
    }

    protected void RegisterGlobalEvent<T0, T1, T2>(GameEvent eventId, Callback<T0, T1, T2> handler)
    {
        mGlobalEventRecord.Register<T0, T1, T2>((int)eventId, handler);
    }

    protected void RegisterGlobalEvent<T0, T1, T2, T3>(GameEvent eventId, Callback<T0, T1, T2, T3> handler)
    {
        mGlobalEventRecord.Register<T0, T1, T2, T3>((int)eventId, handler);
    }

    protected void RegisterGlobalEvent<T0, T1, T2, T3, T4>(GameEvent eventId, Callback<T0, T1, T2, T3, T4> handler)
    {
        mGlobalEventRecord.Register<T0, T1, T2, T3, T4>((int)eventId, handler);
    }


    protected void UnregisterGlobalEvent(GameEvent eventId)
    {
        mGlobalEventRecord.Unregister((int)eventId);
    }

    /// <summary>
    /// Only single-argument protocol handlers are offered here.
    /// </summary>
    protected void RegisterProtocolEvent<T0>(pb.OPCODE opcode, Callback<T0> handler)
    {
        mProtocolEventRecord.Register((int)opcode, handler);
    }

    protected void UnregisterProtocolEvent(pb.OPCODE opcode)
    {
        mProtocolEventRecord.Unregister((int)opcode);
    }

    protected virtual void OnDestroyed() { }

    protected virtual void OnDisabled() { }

    protected virtual void OnEnabled() { }
}
