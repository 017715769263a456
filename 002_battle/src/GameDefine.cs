/*
 * Provides two things: integer-keyed event dispatch, and protobuf messaging over sockets where
 * each message is framed with a 5-byte header. DelegateRegister keeps one multicast delegate per
 * id in a fixed-size array. EventRecord remembers one handler per id for a single listener, so the
 * listener can attach all its handlers to a shared register or detach them together. GlobalEvent
 * and ProtocolEvent are static holders of such registers, and ThreadEvent queues callbacks from
 * any thread until DispatchAll runs them. Session routes each opcode to one of two SessionUnit
 * instances; these share routine tables and a handler register. In a SessionUnit, the socket's
 * receive callback Decode parses frames into a locked queue, and Update drains that queue on the
 * logic thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using ProtoBuf;

// 正向事件只能调用，不会监听
public class DelegateRegister
{
    /// <summary>
    /// One delegate slot per event id. The array length set at construction limits valid ids to
    /// 0..maxEvent-1; any other id throws IndexOutOfRangeException on register, unregister or
    /// dispatch.
    /// </summary>
    private Delegate[] mCallbackList;
    public DelegateRegister(int maxEvent)
    {
        mCallbackList = new Delegate[maxEvent];
    }

    /// <summary>
    /// Empties every slot but keeps the array size, so all handlers are dropped and later
    /// registrations still work.
    /// </summary>
    public void Clear()
    {
        for(int i=0; i<mCallbackList.Length; ++i)
        {
            mCallbackList[i] = null;
        }
    }

    /// <summary>
    /// Untyped overload, used by EventRecord to re-register stored delegates without knowing their
    /// signature. Delegate.Combine with an empty slot just returns the handler, and combining two
    /// different delegate types throws ArgumentException.
    /// </summary>
    public void Register(int eventId, Delegate handler)
    {
        mCallbackList[eventId] = Delegate.Combine(mCallbackList[eventId], handler);
    }
    /// <summary>
    /// Each typed overload casts the current slot to its own callback type before combining. If the
    /// slot already holds another signature, the cast throws InvalidCastException, so one id must
    /// keep one signature. Registering the same handler twice adds it twice, and it then runs twice
    /// per dispatch.
    /// </summary>
    public void Register(int eventId, Callback handler)
    {
        mCallbackList[eventId] = (Callback)Delegate.Combine((Callback)mCallbackList[eventId], handler);
    }
    public void Register<T0>(int eventId, Callback<T0> handler)
    {
        mCallbackList[eventId] = (Callback<T0>)Delegate.Combine((Callback<T0>)mCallbackList[eventId], handler);
    }
    public void Register<T0, T1>(int eventId, Callback<T0, T1> handler)
    {
        mCallbackList[eventId] = (Callback<T0, T1>)Delegate.Combine((Callback<T0, T1>)mCallbackList[eventId], handler);
    }
    public void Register<T0, T1, T2>(int eventId, Callback<T0, T1, T2> handler)
    {
        mCallbackList[eventId] = (Callback<T0, T1, T2>)Delegate.Combine((Callback<T0, T1, T2>)mCallbackList[eventId], handler);
    }
    public void Register<T0, T1, T2, T3>(int eventId, Callback<T0, T1, T2, T3> handler)
    {
        mCallbackList[eventId] = (Callback<T0, T1, T2, T3>)Delegate.Combine((Callback<T0, T1, T2, T3>)mCallbackList[eventId], handler);
    }
    public void Register<T0, T1, T2, T3, T4>(int eventId, Callback<T0, T1, T2, T3, T4> handler)
    {
        mCallbackList[eventId] = (Callback<T0, T1, T2, T3, T4>)Delegate.Combine((Callback<T0, T1, T2, T3, T4>)mCallbackList[eventId], handler);
    }

    /// <summary>
    /// Delegate.Remove removes the last matching entry from the invocation list. A slot left with
    /// nothing becomes null, and removing a handler that is absent leaves the slot unchanged.
    /// </summary>
    public void Unregister(int eventId, Callback handler)
    {
        mCallbackList[eventId] = (Callback)Delegate.Remove((Callback)mCallbackList[eventId], handler);
    }
    public void Unregister<T0>(int eventId, Callback<T0> handler)
    {
        mCallbackList[eventId] = (Callback<T0>)Delegate.Remove((Callback<T0>)mCallbackList[eventId], handler);
    }
    public void Unregister<T0, T1>(int eventId, Callback<T0, T1> handler)
    {
        mCallbackList[eventId] = (Callback<T0, T1>)Delegate.Remove((Callback<T0, T1>)mCallbackList[eventId], handler);
    }
    public void Unregister<T0, T1, T2>(int eventId, Callback<T0,T1,T2> handler)
    {
        mCallbackList[eventId] = (Callback<T0, T1, T2>)Delegate.Remove((Callback<T0, T1, T2>)mCallbackList[eventId], handler);
    }
    public void Unregister<T0, T1, T2, T3>(int eventId, Callback<T0, T1, T2, T3> handler)
    {
        mCallbackList[eventId] = (Callback<T0, T1, T2, T3>)Delegate.Remove((Callback<T0, T1, T2, T3>)mCallbackList[eventId], handler);
    }
    public void Unregister<T0, T1, T2, T3, T4>(int eventId, Callback<T0, T1, T2, T3, T4> handler)
    {
        mCallbackList[eventId] = (Callback<T0, T1, T2, T3, T4>)Delegate.Remove((Callback<T0, T1, T2, T3, T4>)mCallbackList[eventId], handler);
    }
    public void Unregister(int eventId, Delegate handler)
    {
        mCallbackList[eventId] = Delegate.Remove(mCallbackList[eventId], handler);
    }
    
    /// <summary>
    /// The `as` cast means an empty slot, or one holding a different signature, silently does
    /// nothing. Generic arguments must match the registered types exactly: a Callback&lt;int&gt;
    /// handler does not fire for Dispatch&lt;long&gt;.
    /// </summary>
    public void Dispatch(int eventId)
    {
        Callback handler = mCallbackList[eventId] as Callback;
        if(handler != null)
        {
            handler();
        }
    }
    public void Dispatch<T0>(int eventId, T0 arg0)
    {
        Callback<T0> handler = mCallbackList[eventId] as Callback<T0>;
        if (handler != null)
        {
            handler(arg0);
        }
    }
    public void Dispatch<T0, T1>(int eventId, T0 arg0, T1 arg1)
    {
        Callback<T0, T1> handler = mCallbackList[eventId] as Callback<T0, T1>;
        if (handler != null)
        {
            handler(arg0, arg1);
        }
    }
    public void Dispatch<T0, T1, T2>(int eventId, T0 arg0, T1 arg1, T2 arg2)
    {
        Callback<T0, T1, T2> handler = mCallbackList[eventId] as Callback<T0, T1, T2>;
        if (handler != null)
        {
            handler(arg0, arg1, arg2);
        }
    }
    public void Dispatch<T0, T1, T2, T3>(int eventId, T0 arg0, T1 arg1, T2 arg2, T3 arg3)
    {
        Callback<T0, T1, T2, T3> handler = mCallbackList[eventId] as Callback<T0, T1, T2, T3>;
        if (handler != null)
        {
            handler(arg0, arg1, arg2, arg3);
        }
    }
    public void Dispatch<T0, T1, T2, T3, T4>(int eventId, T0 arg0, T1 arg1, T2 arg2, T3 arg3, T4 arg4)
    {
        Callback<T0, T1, T2, T3, T4> handler = mCallbackList[eventId] as Callback<T0, T1, T2, T3, T4>;
        if (handler != null)
        {
            handler(arg0, arg1, arg2, arg3, arg4);
        }
    }
    /// <summary>
    /// Invokes through reflection whatever delegate is stored, without checking its type. A wrong
    /// argument count or type throws, and exceptions from handlers arrive wrapped in
    /// TargetInvocationException.
    /// </summary>
    public void DispatchDynamicInvoke(int eventId, params object[] paramList)
    {
        if (mCallbackList[eventId] != null)
        {
            mCallbackList[eventId].DynamicInvoke(paramList);
        }
    }
}

// 被动事件(可以监听)
public class EventRecord
{
    /// <summary>
    /// Shared register that this record adds its handlers to and removes them from; the record does
    /// not own it.
    /// </summary>
    private DelegateRegister mEventRegister;
    /// <summary>
    /// Holds the single delegate per event id, so it can later be removed or re-added without the
    /// caller keeping a reference.
    /// </summary>
    private Dictionary<int, Delegate> mDelegateRecord = new Dictionary<int, Delegate>();
    /// <summary>
    /// True while the recorded handlers are live in the shared register. It starts true, so
    /// Register takes effect at once.
    /// </summary>
    private bool mIsAttaching = true;

    public EventRecord(DelegateRegister globalRegister)
    {
        mEventRegister = globalRegister;
    }

    /// <summary>
    /// Runs on the finalizer thread when the object is collected, removing from the shared register
    /// whatever is still recorded.
    /// </summary>
    ~EventRecord()
    {
        UnregisterAll();
    }

    /// <summary>
    /// Only the first handler per id is kept; later calls for that id are ignored, even with
    /// another handler, until Unregister(eventId). While detached, the handler is only recorded and
    /// is added when AttachToDispatcher runs.
    /// </summary>
    public void Register(int eventId, Callback handler)
    {
        if (!mDelegateRecord.ContainsKey(eventId))
        {
            mDelegateRecord.Add(eventId, handler);

            if (mIsAttaching)
            {
                mEventRegister.Register(eventId, handler);
            }
        }
    }
    public void Register<T0>(int eventId, Callback<T0> handler)
    {
        if (!mDelegateRecord.ContainsKey(eventId))
        {
            mDelegateRecord.Add(eventId, handler);

            if (mIsAttaching)
            {
                mEventRegister.Register<T0>(eventId, handler);
            }
        }
    }
    public void Register<T0, T1>(int eventId, Callback<T0, T1> handler)
    {
        if (!mDelegateRecord.ContainsKey(eventId))
        {
            mDelegateRecord.Add(eventId, handler);

            if (mIsAttaching)
            {
                mEventRegister.Register<T0, T1>(eventId, handler);
            }
        }
    }
    public void Register<T0, T1, T2>(int eventId, Callback<T0, T1, T2> handler)
    {
        if (!mDelegateRecord.ContainsKey(eventId))
        {
            mDelegateRecord.Add(eventId, handler);

            if (mIsAttaching)
            {
                mEventRegister.Register<T0, T1, T2>(eventId, handler);
            }
        }
    }
    public void Register<T0, T1, T2, T3>(int eventId, Callback<T0, T1, T2, T3> handler)
    {
        if (!mDelegateRecord.ContainsKey(eventId))
        {
            mDelegateRecord.Add(eventId, handler);

            if (mIsAttaching)
            {
                mEventRegister.Register<T0, T1, T2, T3>(eventId, handler);
            }
        }
    }
    public void Register<T0, T1, T2, T3, T4>(int eventId, Callback<T0, T1, T2, T3, T4> handler)
    {
        if (!mDelegateRecord.ContainsKey(eventId))
        {
            mDelegateRecord.Add(eventId, handler);

            if (mIsAttaching)
            {
                mEventRegister.Register<T0, T1, T2, T3, T4>(eventId, handler);
            }
        }
    }

    /// <summary>
    /// Needs only the id because the record holds the handler. The record entry is dropped even
    /// while detached, so a later attach will not restore it.
    /// </summary>
    public void Unregister(int eventId)
    {
        if(mIsAttaching)
        {
            Delegate handler = null;
            if(mDelegateRecord.TryGetValue(eventId, out handler))
            {
                mEventRegister.Unregister(eventId, handler);
            }
        }

        mDelegateRecord.Remove(eventId);
    }
    
    /// <summary>
    /// Removes every recorded handler from the register (when attached) and forgets them all.
    /// </summary>
    public void UnregisterAll()
    {
        if(mIsAttaching)
        {
            foreach (KeyValuePair<int, Delegate> kvp in mDelegateRecord)
            {
                mEventRegister.Unregister(kvp.Key, kvp.Value);
            }
        }

        mDelegateRecord.Clear();
    }

    /// <summary>
    /// The early return stops the recorded delegates from being combined a second time, which would
    /// make each fire twice. Re-adding goes through the untyped Register, since only Delegate
    /// values are stored.
    /// </summary>
    public void AttachToDispatcher()
    {
        if(mIsAttaching)
        {
            return;
        }

        mIsAttaching = true;
        foreach (KeyValuePair<int, Delegate> kvp in mDelegateRecord)
        {
            mEventRegister.Register(kvp.Key, kvp.Value);
        }
    }
    /// <summary>
    /// Removes the handlers from the register but keeps the records, so a later AttachToDispatcher
    /// restores exactly the same set.
    /// </summary>
    public void DetachFromDispatcher()
    {
        if(!mIsAttaching)
        {
            return;
        }

        mIsAttaching = false;
        foreach (KeyValuePair<int, Delegate> kvp in mDelegateRecord)
        {
            mEventRegister.Unregister(kvp.Key, kvp.Value);
        }
    }
}

/// <summary>
/// Static register with 11 slots, so every GameEvent cast to int must be 0 through 10.
/// </summary>
public static class GlobalEvent
{
    // 全局消息事件表
    private static DelegateRegister mDelegateRegister = new DelegateRegister(11);

    /// <summary>
    /// Listeners register through this shared instance, directly or via an EventRecord, because
    /// GlobalEvent itself only exposes Dispatch.
    /// </summary>
    public static DelegateRegister GetRegister()
    {
        return mDelegateRegister;
    }

    public static void Uninit()
    {
        mDelegateRegister.Clear();
    }

    /// <summary>
    /// Dispatch overloads take zero to three arguments; their generic types must match the types
    /// used at registration.
    /// </summary>
    public static void Dispatch(GameEvent eventId)
    {
        mDelegateRegister.Dispatch((int)eventId);
    }
    public static void Dispatch<T>(GameEvent eventId, T arg1)
    {
        mDelegateRegister.Dispatch<T>((int)eventId, arg1);
    }
    public static void Dispatch<T, U>(GameEvent eventId, T arg1, U arg2)
    {
        mDelegateRegister.Dispatch<T, U>((int)eventId, arg1, arg2);
    }
    public static void Dispatch<T, U, V>(GameEvent eventId, T arg1, U arg2, V arg3)
    {
        mDelegateRegister.Dispatch<T, U, V>((int)eventId, arg1, arg2, arg3);
    }
}

/// <summary>
/// Register indexed by opcode value, so every opcode dispatched here must convert to an int below
/// 1000.
/// </summary>
public static class ProtocolEvent
{
    // 全局消息事件表
    private static DelegateRegister mDelegateRegister = new DelegateRegister(1000);

    public static DelegateRegister GetRegister()
    {
        return mDelegateRegister;
    }

    public static void Uninit()
    {
        mDelegateRegister.Clear();
    }

    public static void Dispatch(pb.OPCODE opcode)
    {
        mDelegateRegister.Dispatch((int)opcode);
    }
    public static void Dispatch<T>(pb.OPCODE opcode, T arg1)
    {
        mDelegateRegister.Dispatch<T>((int)opcode, arg1);
    }
}

/// <summary>
/// Collects callbacks from any thread and runs them later on whichever thread calls DispatchAll.
/// </summary>
public static class ThreadEvent
{
    /// <summary>
    /// Null when nothing is pending; the list is created on the first AddEvent after each drain.
    /// </summary>
    static List<Callback> mEventList = null;
    static readonly object mLocker = new object();

    public static void AddEvent(Callback handler)
    {
        lock(mLocker)
        {
            if(mEventList==null)
            {
                mEventList = new List<Callback>();
            }
            mEventList.Add(handler);
        }
    }

    /// <summary>
    /// Swaps the list out under the lock, then runs the callbacks outside it. A callback can
    /// therefore call AddEvent without deadlock, and callbacks added that way run on the next
    /// DispatchAll. If a callback throws, the rest of that batch never runs, because the batch has
    /// already been detached.
    /// </summary>
    public static void DispatchAll()
    {
        List<Callback> list = null;

        lock (mLocker)
        {
            list = mEventList;
            mEventList = null;
        }

        if(list==null)
        {
            return;
        }

        for(int i=0; i<list.Count; ++i)
        {
            list[i]();
        }

        list.Clear();
    }

    /// <summary>
    /// Discards pending callbacks without running them.
    /// </summary>
    public static void Clear()
    {
        lock(mLocker)
        {
            if(mEventList!=null)
            {
                mEventList.Clear();
                mEventList = null;
            }
        }
    }
}

/// <summary>
/// Session whose send and receive hooks do nothing.
/// </summary>
public class ChatSession : SessionUnit
{
    public ChatSession(DispatchRoutine[] dispatchRoutines, DecodeRoutine[] decodeRoutines, DelegateRegister messageHandler)
        : base(dispatchRoutines, decodeRoutines, messageHandler)
    {
    }

    protected override void OnSendMessage(pb.OPCODE opcode, byte[] dataClone)
    {
    }

    protected override void OnRecvMessage(pb.OPCODE opcode)
    {
    }
}

/// <summary>
/// Session that passes each sent frame and each received opcode to Data.ReconnectCache, then raises
/// GlobalEvent SendMsg or RecvMsg with the opcode.
/// </summary>
public class CommSession : SessionUnit
{
    public CommSession(DispatchRoutine[] dispatchRoutines, DecodeRoutine[] decodeRoutines, DelegateRegister messageHandler)
        : base(dispatchRoutines, decodeRoutines, messageHandler)
    {
    }

    protected override void OnSendMessage(pb.OPCODE opcode, byte[] dataClone)
    {
        // The bytes are the copy made in SendMessage, so reuse of the encode buffer on the next
        // send does not change them.
        Data.ReconnectCache.Add(opcode, dataClone);

        GlobalEvent.Dispatch(GameEvent.SendMsg, opcode);
    }

    protected override void OnRecvMessage(pb.OPCODE opcode)
    {
        Data.ReconnectCache.OnRecv(opcode);

        // Update calls this after the protocol handler, so RecvMsg listeners run after the handler
        // has processed the message.
        GlobalEvent.Dispatch(GameEvent.RecvMsg, opcode);
    }
}

public static class Session
{
    static DispatchRoutine[] mDispatchRoutines;
    static DecodeRoutine[] mDecodeRoutines;
    static DelegateRegister mMessageHandler;
    static Dictionary<SessionType, SessionUnit> mSessions;
    static float mSessionStartTime;

    /// <summary>
    /// Both sessions get the same routine arrays and handler register, so a handler set for an
    /// opcode is shared. The 1000-entry arrays require opcodes below 1000. The start time is read
    /// when the static constructor runs, on first use of Session.
    /// </summary>
    static Session()
    {
        mDispatchRoutines = new DispatchRoutine[1000];
        mDecodeRoutines = new DecodeRoutine[1000];
        mMessageHandler = new DelegateRegister(1000);
        mSessions = new Dictionary<SessionType, SessionUnit>();
        mSessions.Add(SessionType.Common, new CommSession(mDispatchRoutines, mDecodeRoutines, mMessageHandler));
        mSessions.Add(SessionType.Chat, new ChatSession(mDispatchRoutines, mDecodeRoutines, mMessageHandler));

        mSessionStartTime = UnityEngine.Time.time;
    }

    /// <summary>
    /// Opcodes strictly between 501 and 550 go to Chat; all others go to Common. For example, 502
    /// goes to Chat, while 501 and 550 go to Common.
    /// </summary>
    static SessionUnit GetSession(pb.OPCODE opcode)
    {
        if ((int)opcode > 501 && (int)opcode < 550)
        {
            return mSessions[SessionType.Chat];
        }

        return mSessions[SessionType.Common];
    }

    /// <summary>
    /// Only Common and Chat are keys in mSessions, so any other SessionType throws
    /// KeyNotFoundException here and in the other type-indexed methods.
    /// </summary>
    public static void Close(SessionType type)
    {
        mSessions[type].Close();
    }

    // @host：支持IP和域名
    // @msTimeout: 超时时间(ms)
    // @onConnect：连接回调，NetError==NetError.Success表时成功
    public static void Connect(SessionType type, string host, int port, int msTimeout, AsyncSocket.ConnectCallback onConnect, bool forceGetIPAddress=false)
    {
        mSessions[type].Connect(host, port, msTimeout, onConnect, forceGetIPAddress);
    }

    public static bool IsConnected(SessionType type)
    {
        return mSessions[type].IsConnected();
    }

    public static float GetSessionStartTime()
    {
        return mSessionStartTime;
    }

    public static int GetTotalSendBytes(SessionType type)
    {
        return mSessions[type].TotalSendBytes;
    }

    public static int GetTotalRecvBytes(SessionType type)
    {
        return mSessions[type].TotalRecvBytes;
    }

    // 协议注册
    public static void SetHandler<Protocol>(pb.OPCODE opcode, Callback<Protocol> handler) where Protocol : IExtensible
    {
        // The tables are shared, so routing here only decides which SessionUnit instance the
        // stored DispatchEntry and DecodeEntry delegates are bound to.
        GetSession(opcode).SetHandler<Protocol>(opcode, handler);
    }

    // 发送
    public static void SendMessage<Protocol>(pb.OPCODE opcode, Protocol msg) where Protocol : IExtensible
    {
        // The opcode also picks the socket the frame is sent on: Chat opcodes use the Chat
        // connection.
        GetSession(opcode).SendMessage<Protocol>(opcode, msg);
    }

    public static void SendRaw(SessionType type, byte[] data)
    {
        mSessions[type].SendRaw(data);
    }

    // 逻辑线程主循环里调用
    public static void Update()
    {
        // Steps from SessionType.Common while the int value stays below 2. Every value visited
        // must be a key in mSessions, or the indexer throws.
        for(SessionType type = SessionType.Common; (int)type < 2; ++type)
        {
            mSessions[type].Update();
        }
    }
}

/// <summary>
/// One decoded message passed from the socket thread to the logic thread through the queue.
/// </summary>
public class ServerMessageInfo
{
    public pb.OPCODE Opcode;
    public IExtensible Msg;
}

/// <summary>
/// Type-erased entries stored per opcode, so Decode and Update can handle any protocol as
/// IExtensible.
/// </summary>
public delegate void DispatchRoutine(pb.OPCODE opcode, IExtensible msg);
public delegate IExtensible DecodeRoutine(MemoryStream stream);

public abstract class SessionUnit
{
    AsyncSocket mSocket;

    DispatchRoutine[] mDispatchRoutines;
    DecodeRoutine[] mDecodeRoutines;
    DelegateRegister mMessageHandler;

    /// <summary>
    /// Reused for every send; after EncodeEntry it holds the header and body of the last message
    /// only.
    /// </summary>
    MemoryStream mEncodeStream = new MemoryStream();
    /// <summary>
    /// Filled by Decode on the socket thread and drained by Update; every access takes
    /// mServerMessageQueueLock.
    /// </summary>
    List<ServerMessageInfo> mServerMessageQueue = new List<ServerMessageInfo>();
    object mServerMessageQueueLock = new object();
    /// <summary>
    /// Decides whether ping/pong traffic and decode warnings are logged.
    /// </summary>
    bool mIsEditor;

    public SessionUnit(DispatchRoutine[] dispatchRoutines, DecodeRoutine[] decodeRoutines, DelegateRegister messageHandler)
    {
        mDispatchRoutines = dispatchRoutines;
        mDecodeRoutines = decodeRoutines;
        mMessageHandler = messageHandler;

        mIsEditor = UnityEngine.Application.isEditor;
    }

    public int TotalSendBytes
    {
        get { return mSocket == null ? 0 : mSocket.TotalSendBytes; }
    }

    public int TotalRecvBytes
    {
        get { return mSocket == null ? 0 : mSocket.TotalRecvBytes; }
    }

    /// <summary>
    /// Adds the handler to the shared register and installs typed entries for the opcode, bound to
    /// this instance. Calling again for the same opcode adds the handler a second time but
    /// overwrites the entries. A different Protocol type for the same opcode throws
    /// InvalidCastException in Register.
    /// </summary>
    public void SetHandler<Protocol>(pb.OPCODE opcode, Callback<Protocol> handler) where Protocol : IExtensible
    {
        mMessageHandler.Register<Protocol>((int)opcode, handler);
        mDispatchRoutines[(int)opcode] = this.DispatchEntry<Protocol>;
        mDecodeRoutines[(int)opcode] = this.DecodeEntry<Protocol>;
    }

    // @host：支持IP和域名
    // @msTimeout: 超时时间(ms)
    // @onConnect：连接回调，NetError==NetError.Success表时成功
    public void Connect(string host, int port, int msTimeout, AsyncSocket.ConnectCallback onConnect, bool forceGetIPAddress=false)
    {
        // Closing first drops any previous socket and clears queued messages, so nothing from the
        // old connection is dispatched after reconnecting.
        Close();

        mSocket = new AsyncSocket();
        // Decode is the socket's receive callback and is called with the accumulated receive
        // stream.
        mSocket.ConnectTo(host, port, msTimeout, onConnect, this.Decode, forceGetIPAddress);
    }

    public bool IsConnected()
    {
        if(mSocket != null)
        {
            return mSocket.Connected;
        }

        return false;
    }

    /// <summary>
    /// Clears the message queue even when there is no socket.
    /// </summary>
    public void Close()
    {
        if (mSocket != null)
        {
            UnityEngine.Debugger.Log("Session::Close");

            mSocket.Close();
            mSocket = null;
        }
        
        mServerMessageQueue.Clear();
    }
    
    // 发送
    public void SendMessage<Protocol>(pb.OPCODE opcode, Protocol msg) where Protocol : IExtensible
    {
        // 编码
        EncodeEntry<Protocol>(opcode, msg);
        
        // log
        if (mIsEditor || (!mIsEditor && opcode != pb.OPCODE.LOGIN_C_PING && opcode != pb.OPCODE.CHAT_C_PING))
        {
            // Outside the editor, ping opcodes are not logged.
            UnityEngine.Debugger.LogFormat("发送: pb.OPCODE.{0}，TickCount：{1}", opcode, Environment.TickCount);
        }

        // 克隆
        byte[] data = mEncodeStream.GetBuffer();
        // GetBuffer returns the whole internal array, which may be longer than the data, so
        // exactly Length bytes are copied. A 10-byte body gives Length 15 and a 15-byte array.
        byte[] newData = new byte[mEncodeStream.Length];
        Array.Copy(data, 0, newData, 0, mEncodeStream.Length);

        // 发送事件
        OnSendMessage(opcode, newData);

        // 发送
        if (IsConnected())
        {
            // The frame is encoded and OnSendMessage runs even when disconnected; only the socket
            // send is skipped and an error is logged. For CommSession the frame therefore still
            // reaches the reconnect cache.
            mSocket.Send(newData);
        }
        else
        {
            UnityEngine.Debugger.LogError("SessionUnit::SendMessage:Socket已关闭");
        }
    }

    // 发送字节串
    public void SendRaw(byte[] data)
    {
        // Sends the bytes as given: no header is added and OnSendMessage is not called.
        if (IsConnected())
        {
            mSocket.Send(data);
        }
        else
        {
            UnityEngine.Debugger.LogError("SessionUnit::SendRaw:Socket已关闭");
        }
    }

    // 逻辑线程主循环里调用
    public void Update()
    {
        // Pops one message per lock, so the socket thread can keep pushing meanwhile; messages
        // pushed during the loop are handled in the same Update. Only messages with a decoded Msg
        // are queued, and that needs a decode entry, which SetHandler installs together with the
        // dispatch entry used below.
        for (; ; )
        {
            // 防止协议处理时阻塞了网络消息处理
            ServerMessageInfo info = PopServerMessageQueue();

            if (info == null)
            {
                break;
            }

            // log
            if (mIsEditor || (!mIsEditor && info.Opcode != pb.OPCODE.LOGIN_S_PONG && info.Opcode != pb.OPCODE.CHAT_S_PONG))
            {
                // Outside the editor, pong opcodes are not logged.
                UnityEngine.Debugger.LogFormat("接收: pb.OPCODE.{0}，TickCount：{1}", info.Opcode, Environment.TickCount);
            }

            // 消息分发
            mDispatchRoutines[(int)info.Opcode](info.Opcode, info.Msg);

            // 接收消息事件
            OnRecvMessage(info.Opcode);
        }
    }
    
    // Socket线程调用
    void PushServerMessageQueue(ServerMessageInfo msgInfo)
    {
        lock (mServerMessageQueueLock)
        {
            mServerMessageQueue.Add(msgInfo);
        }
    }

    /// <summary>
    /// Returns the oldest message or null when empty; RemoveAt(0) shifts the remaining items
    /// forward.
    /// </summary>
    ServerMessageInfo PopServerMessageQueue()
    {
        ServerMessageInfo result = null;
        lock (mServerMessageQueueLock)
        {
            if (mServerMessageQueue.Count > 0)
            {
                result = mServerMessageQueue[0];
                mServerMessageQueue.RemoveAt(0);
            }
        }

        return result;
    }

    // 接收数据处理
    bool Decode(MemoryStream stream)
    {
        // Returns false when the bytes for a full frame have not arrived yet, and true after
        // consuming one frame. The header is a 3-byte big-endian body length followed by a 2-byte
        // big-endian opcode.
        if (stream.Length < 5)
        {
            if (mIsEditor)
            {
                UnityEngine.Debugger.LogWarning("Decode失败，MemoryStream长度小于5");
            }
            return false;
        }

        byte[] streamBuffer = stream.GetBuffer();
        // Body length read from the three bytes at the stream position; bytes 00 01 02 give 258.
        int bodyLen = DecodeU24(streamBuffer, (int)stream.Position);
        // A full frame is bodyLen + 5 bytes, so a body of 258 needs at least 263 bytes in the
        // stream.
        if (stream.Length < bodyLen + 5)
        {
            if (mIsEditor)
            {
                UnityEngine.Debugger.LogWarning("Decode失败，MemoryStream长度不足");
            }
            return false;
        }

        // Opcode read from header bytes 3 and 4; bytes 01 F6 give 502.
        pb.OPCODE opcode = (pb.OPCODE)DecodeU16(streamBuffer, (int)stream.Position + 3);

        // 将网络对象放入Channel
        ServerMessageInfo info = new ServerMessageInfo();
        info.Opcode = opcode;

        {
            using (MemoryStream stream2 = new MemoryStream())
            {
                // Copies just the body into its own stream, so the deserializer sees exactly
                // bodyLen bytes and stops at the frame end.
                stream2.Write(streamBuffer, 5, bodyLen);
                stream2.Seek(0, SeekOrigin.Begin);

                // An unregistered or out-of-range opcode is logged; the frame is still consumed,
                // but Msg stays null and nothing is queued.
                if((int)opcode >= mDecodeRoutines.Length || mDecodeRoutines[(int)opcode]==null)
                {
                    UnityEngine.Debugger.LogError("消息未注册, pb.OPCODE." + opcode);
                }
                else
                {
                    // DecodeEntry returns null when deserialization throws.
                    info.Msg = mDecodeRoutines[(int)opcode](stream2);
                    if (info.Msg == null)
                    {
                        UnityEngine.Debugger.LogError("Decode消息体为空, pb.OPCODE." + opcode);
                    }
                }
            }
        }
        
        // Consumes the frame by moving the remaining bytes to the front and resetting position and
        // length, so the next call parses from 0. For example, Length 300 and bodyLen 258 give pos
        // 263, 37 bytes moved and a new length of 37.
        long pos = bodyLen + 5;
        long len = stream.Length - pos;
        // Zero or less when the stream held exactly one frame; the stream is then emptied.
        if (len <= 0)
        {
            len = 0;
        }
        else
        {
            Array.Copy(streamBuffer, pos, streamBuffer, 0, len);
        }
        stream.Seek(0, SeekOrigin.Begin);
        stream.SetLength(len);

        // Only successfully decoded messages reach Update.
        if (info.Msg != null)
        {
            PushServerMessageQueue(info);
        }

        return true;
    }

    /// <summary>
    /// Casts back to the Protocol type chosen in SetHandler, which is the type the handler was
    /// registered with, so the typed Dispatch finds it.
    /// </summary>
    void DispatchEntry<Protocol>(pb.OPCODE opcode, IExtensible msg) where Protocol : IExtensible
    {
        mMessageHandler.Dispatch((int)opcode, (Protocol)msg);
    }

    /// <summary>
    /// Setting length 5 discards the previous message and reserves the header; the body is
    /// serialized after it and the header is filled in afterwards. Only the low 24 bits of the body
    /// length and the low 16 bits of the opcode are stored.
    /// </summary>
    void EncodeEntry<Protocol>(pb.OPCODE opcode, Protocol msg) where Protocol : IExtensible
    {
        // 编码
        mEncodeStream.SetLength(5);
        mEncodeStream.Seek(5, SeekOrigin.Begin);
        Serializer.Serialize<Protocol>(mEncodeStream, msg);
        mEncodeStream.Seek(0, SeekOrigin.Begin);

        int bodyLen = (int)mEncodeStream.Length - 5;
        // Big-endian split: opcode 502 gives 0x01, 0xF6, and body length 258 gives 0x00, 0x01,
        // 0x02.
        byte h16 = (byte)((int)opcode >> 8);
        byte l16 = (byte)((int)opcode);
        byte h = (byte)(bodyLen >> 16);
        byte m = (byte)(bodyLen >> 8);
        byte l = (byte)(bodyLen);
        // Writes the header in place in the stream's internal array, ahead of the body.
        byte[] buffer = mEncodeStream.GetBuffer();
        buffer[0] = h;
        buffer[1] = m;
        buffer[2] = l;
        buffer[3] = h16;
        buffer[4] = l16;
    }

    /// <summary>
    /// Deserialization exceptions are logged and swallowed, and the method returns null.
    /// </summary>
    IExtensible DecodeEntry<Protocol>(MemoryStream stream) where Protocol : IExtensible
    {
        try
        {
            return Serializer.Deserialize<Protocol>(stream);
        }
        catch (Exception e)
        {
            UnityEngine.Debugger.LogException(e);
        }

        return null;
    }

    /// <summary>
    /// Big-endian 16-bit read: 0x01, 0xF6 give 246 + 256 = 502.
    /// </summary>
    int DecodeU16(byte[] buffer, int offset)
    {
        int h = buffer[offset];
        int l = buffer[offset + 1];
        return l + (h << 8);
    }

    /// <summary>
    /// Big-endian 24-bit read: 0x00, 0x01, 0x02 give 2 + 256 = 258.
    /// </summary>
    int DecodeU24(byte[] buffer, int offset)
    {
        int h = buffer[offset];
        int m = buffer[offset+1];
        int l = buffer[offset+2];
        return l + (m << 8) + (h << 16);
    }

    /// <summary>
    /// Receives the copied frame, header included, before the socket send and even when
    /// disconnected.
    /// </summary>
    protected abstract void OnSendMessage(pb.OPCODE opcode, byte[] dataClone);   // 发送消息事件

    /// <summary>
    /// Called in Update after the message's handler has run.
    /// </summary>
    protected abstract void OnRecvMessage(pb.OPCODE opcode);    // 接收消息事件
}
