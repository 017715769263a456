/*
 * Manages the chat server connection as a set of states that ChatController swaps through
 * SwitchProcedure. Reconnect closes the chat session and connects once the common session is up.
 * AuthSession sends the stored account credentials and waits for the reply. Connected keeps the
 * link alive with ping and pong. A failure in any state hands over to a new Reconnect; success in
 * Reconnect leads to AuthSession, and success there leads to Connected. Each hand-over builds a
 * new state object, so timers and flags start fresh on every attempt.
 */
using System;
using pb;
using Debugger = UnityEngine.Debugger;

/// <summary>
/// Base for each chat connection state; holds the controller so a state can pass control to the
/// next one.
/// </summary>
public abstract class ChatConnectProcedure : Procedure
{
    #region 接口
    protected ChatController mController;

    public ChatConnectProcedure(ChatController controller)
    {
        // Logs the concrete subclass on creation, which leaves a trace of the state sequence.
        Debugger.Log("当前聊天连接过程：" + GetType());
        mController = controller;
    }
    #endregion
}

public class ChatConnectProcedureAuthSession : ChatConnectProcedure
{
    #region 临时变量
    /// <summary>
    /// Tick when the auth request went out; OnUpdate measures the reply timeout from here.
    /// </summary>
    private int mStartTime;
    #endregion

    #region 接口
    public ChatConnectProcedureAuthSession(ChatController controller) : base(controller)
    {

    }

    protected override void OnStart()
    {
        // The reply handler is registered before sending, so it is in place before any reply can
        // arrive.
        RegisterProtocolEvent<pb.chat.S_AUTH_SESSION>(pb.OPCODE.CHAT_S_AUTH_SESSION, OnChatAuthSession);
        Session.SendMessage(pb.OPCODE.CHAT_C_AUTH_SESSION, new pb.chat.C_AUTH_SESSION()
        {
            account = Data.PlayerDataMgr.Account,
            utc = Data.PlayerDataMgr.AuthSessionUtc,
            sig = Data.PlayerDataMgr.AuthSessionSig,
        });
        mStartTime = Environment.TickCount;
    }

    protected override void OnEnd()
    {

    }

    protected override void OnUpdate()
    {
        // No reply within RequestTimeoutms: a connect-failed notice goes to both the general and
        // the mini chat feeds, then a new Reconnect state takes over.
        if (Environment.TickCount.IsTimeUp(mStartTime, GameConfig.NetworkCfg.RequestTimeoutms))
        {
            // 连接失败，显示无法连接聊天服务器
            ChatMessage chatMsg = new ChatMessage();
            chatMsg.Type = ChatMessageType.chat_server_connect_failed;
            // The same ChatMessage instance is added to both feeds.
            ServerMessageHandler.AddGeneralChatMessage(chatMsg);
            ServerMessageHandler.AddMiniChatMessage(chatMsg);
            // 转换为重新连接过程
            mController.SwitchProcedure(new ChatConnectProcedureReconnect(mController));
        }
    }
    #endregion

    #region 网络
    private void OnChatAuthSession(pb.chat.S_AUTH_SESSION msg)
    {
        // Only Ok moves on to Connected; every other code restarts through Reconnect and logs the
        // code with account and utc.
        switch (msg.result)
        {
            case pb.chat.S_AUTH_SESSION.ErrorCode.Ok:
                {
                    // 转换为已连接过程
                    mController.SwitchProcedure(new ChatConnectProcedureConnected(mController));
                }
                break;
            default:
                {
                    // 转换为重新连接过程
                    mController.SwitchProcedure(new ChatConnectProcedureReconnect(mController));
                    Debugger.LogError("pb.chat.S_AUTH_SESSION失败，错误码：" + msg.result);
                    Debugger.LogFormat("account:{0}, utc:{1}", Data.PlayerDataMgr.Account, Data.PlayerDataMgr.AuthSessionUtc);
                }
                break;
        }
    }
    #endregion
}

public class ChatConnectProcedureConnected : ChatConnectProcedure
{
    #region 临时变量
    /// <summary>
    /// True from SendPing until the pong arrives; if the interval passes again while it is still
    /// true, the link counts as lost.
    /// </summary>
    private bool mWaitingPong = false;
    /// <summary>
    /// Tick of the last ping sent or pong received; the next interval is measured from here.
    /// </summary>
    private int mLastPingTick;
    #endregion

    #region 缓存变量
    /// <summary>
    /// One C_PING instance is reused for every ping.
    /// </summary>
    private pb.chat.C_PING mPbPing = new pb.chat.C_PING();
    #endregion

    #region 接口
    public ChatConnectProcedureConnected(ChatController controller) : base(controller)
    {
    }

    protected override void OnStart()
    {
        RegisterProtocolEvent<pb.chat.S_PONG>(pb.OPCODE.CHAT_S_PONG, OnChatPong);
        mWaitingPong = false;
        // Starting the clock here means the first ping goes out one PingPongIntervalms after
        // connecting.
        mLastPingTick = Environment.TickCount;
        Data.PlayerDataMgr.Chat.IsChatServerConnected = true;
    }

    protected override void OnEnd()
    {
    }

    protected override void OnUpdate()
    {
        // Losing either the chat session or the common session counts as a disconnect.
        if (!Session.IsConnected(SessionType.Chat) || !Session.IsConnected(SessionType.Common))
        {
            Reconnect();
            return;
        }

        // Example, assuming a 10000 ms interval: a ping goes out at t=10000. A pong at t=10200
        // resets the clock, so the next ping goes out at t=20200. With no pong, mWaitingPong is
        // still true at t=20000 and Reconnect runs.
        if (Environment.TickCount.IsTimeUp(mLastPingTick, GameConfig.NetworkCfg.PingPongIntervalms))
        {
            if (!mWaitingPong)
            {
                SendPing();
            }
            else
            {
                // 请求超时重连
                Reconnect();
            }
        }
    }
    #endregion

    #region 网络
    private void OnChatPong(pb.chat.S_PONG msg)
    {
        mWaitingPong = false;
        mLastPingTick = Environment.TickCount;
    }
    #endregion

    #region 辅助
    private void SendPing()
    {
        mWaitingPong = true;
        mLastPingTick = Environment.TickCount;
        Session.SendMessage(pb.OPCODE.CHAT_C_PING, mPbPing);
    }

    private void Reconnect()
    {
        // Clears the connected flag that OnStart set, and posts a disconnected notice to both
        // feeds before handing over.
        Data.PlayerDataMgr.Chat.IsChatServerConnected = false;
        ChatMessage chatMsg = new ChatMessage();
        chatMsg.Type = ChatMessageType.chat_server_disconnected;
        ServerMessageHandler.AddGeneralChatMessage(chatMsg);
        ServerMessageHandler.AddMiniChatMessage(chatMsg);
        // 转换为重新连接过程
        mController.SwitchProcedure(new ChatConnectProcedureReconnect(mController));
    }
    #endregion
}

public class ChatConnectProcedureReconnect : ChatConnectProcedure
{
    #region 临时变量
    /// <summary>
    /// True while waiting out ConnectRetryIntervalms before the next connect attempt.
    /// </summary>
    private bool mPrepareConnect = false;
    private int mPrepareConnectTime;

    /// <summary>
    /// Start of this reconnect state; OnConnect compares against it to decide when to show the
    /// failure notice.
    /// </summary>
    private int mStartTime;
    #endregion

    #region 接口
    public ChatConnectProcedureReconnect(ChatController controller) : base(controller)
    {
    }

    protected override void OnStart()
    {
        mStartTime = Environment.TickCount;
        // Any existing chat session is closed first, so Connect starts fresh.
        Session.Close(SessionType.Chat);
        // The chat connection is only attempted while the common session is up; otherwise the
        // state waits one retry interval and checks again.
        if (Session.IsConnected(SessionType.Common))
        {
            DoConnect();
        }
        else
        {
            PrepareConnect();
        }
    }

    protected override void OnEnd()
    {
    }

    protected override void OnUpdate()
    {
        // After each retry interval this connects if the common session is up, or starts another
        // wait if not, and repeats until a connect callback arrives.
        if (mPrepareConnect && Environment.TickCount.IsTimeUp(mPrepareConnectTime, GameConfig.NetworkCfg.ConnectRetryIntervalms))
        {
            mPrepareConnect = false;
            if (Session.IsConnected(SessionType.Common))
            {
                DoConnect();
            }
            else
            {
                WaitForConnect();
            }
        }
    }
    #endregion

    #region 辅助
    private void WaitForConnect()
    {
        PrepareConnect();
    }

    private void PrepareConnect()
    {
        mPrepareConnect = true;
        mPrepareConnectTime = Environment.TickCount;
    }

    private void DoConnect()
    {
        // The result comes back asynchronously in OnConnect, bounded by ConnectTimeoutms.
        Session.Connect(SessionType.Chat, GameConfig.RemoteCfg.ChatServerIpOrDns, GameConfig.RemoteCfg.ChatServerPort, GameConfig.NetworkCfg.ConnectTimeoutms, OnConnect);
    }
    #endregion

    #region 网络
    private void OnConnect(AsyncSocket.ConnectResult result)
    {
        // Success moves to AuthSession. Any failure schedules another attempt after the retry
        // interval. Once ConnectTimeoutms has passed since this state began, each further failure
        // also posts a connect-failed notice to both feeds, while retries go on.
        switch (result)
        {
            case AsyncSocket.ConnectResult.Success:
                {
                    // 转换为认证过程
                    mController.SwitchProcedure(new ChatConnectProcedureAuthSession(mController));
                }
                break;
            default:
                // 准备继续尝试连接服务器
                PrepareConnect();
                if (Environment.TickCount.IsTimeUp(mStartTime, GameConfig.NetworkCfg.ConnectTimeoutms))
                {
                    // 连接失败，显示无法连接聊天服务器
                    ChatMessage chatMsg = new ChatMessage();
                    chatMsg.Type = ChatMessageType.chat_server_connect_failed;
                    ServerMessageHandler.AddGeneralChatMessage(chatMsg);
                    ServerMessageHandler.AddMiniChatMessage(chatMsg);
                }
                break;
        }
    }
    #endregion
}
