/*
 * Keeps the common connection alive and steps in when it is lost. It watches every sent and
 * received message. A sent request with a response opcode starts the mask procedure and records
 * which reply to wait for. A ping, when pong waiting is enabled, starts a pong timer. Update runs
 * the current procedure and switches to the reconnect procedure when the session is down or a pong
 * is late. While no procedure is active, it sends a ping every PingPongIntervalms. SwitchProcedure
 * always ends the old procedure before starting the new one.
 */
using UnityEngine;
using System;
using pb;
using pb.login;

public class Reconnecter : MonoBehaviourEx
{
    public GameObject Mask;
    public GameObject Wait;

    private static Reconnecter mInstance;
    /// <summary>
    /// Static and shared by every instance; set from outside through NeedWaitPong, it enables the
    /// disconnect and pong-timeout checks in Update.
    /// </summary>
    private static bool mNeedWaitPong = false;

    private OPCODE mWaitOpcode;
    /// <summary>
    /// True from sending a ping until its pong arrives; mLastPingTick serves both as the ping timer
    /// and as the start of the pong timeout.
    /// </summary>
    private bool mWaitingPong = false;
    private int mLastPingTick;

    private ReconnectProcedureMask mMaskProcedure;
    private ReconnectProcedureWait mWaitProcedure;
    private ReconnectProcedureRetry mRetryProcedure;
    private ReconnectProcedureReconnect mReconnectProcedure;
    private ReconnectProcedure mCurrentProcedure;

    public static bool NeedWaitPong
    {
        set
        {
            mNeedWaitPong = value;
        }
    }

    public OPCODE WaitOpcode
    {
        get
        {
            return mWaitOpcode;
        }
    }

    public ReconnectProcedure MaskProcedure
    {
        get
        {
            return mMaskProcedure;
        }
    }

    public ReconnectProcedure WaitProcedure
    {
        get
        {
            return mWaitProcedure;
        }
    }

    public ReconnectProcedure RetryProcedure
    {
        get
        {
            return mRetryProcedure;
        }
    }

    public ReconnectProcedure ReconnectProcedure
    {
        get
        {
            return mReconnectProcedure;
        }
    }

    void Awake()
    {
        mInstance = this;
    }

    protected override void OnDestroyed()
    {
        SwitchProcedure(null);

        mInstance = null;
    }

    void Start()
    {
        this.RegisterGlobalEvent<OPCODE>(GameEvent.SendMsg, OnSendMessage);
        this.RegisterGlobalEvent<OPCODE>(GameEvent.RecvMsg, OnRecvMessage);

        mLastPingTick = Environment.TickCount;

        // All four procedures are built once here and reused, each holding this controller.
        mMaskProcedure = new ReconnectProcedureMask(this);
        mWaitProcedure = new ReconnectProcedureWait(this);
        mRetryProcedure = new ReconnectProcedureRetry(this);
        mReconnectProcedure = new ReconnectProcedureReconnect(this);
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            return;
        }

        // On resume, an idle controller pings at once instead of waiting for the next interval.
        if (mCurrentProcedure == null)
        {
            SendPing();
        }
    }

    void Update()
    {
        if (null != mCurrentProcedure)
        {
            mCurrentProcedure.Update();
        }

        // These checks run only when pong waiting is on and no procedure is active, so a running
        // procedure is never replaced from here.
        if (mNeedWaitPong && null == mCurrentProcedure)
        {
            if (!Session.IsConnected(SessionType.Common))
            {
                // 没有连接
                mWaitingPong = false;
                SwitchProcedure(mReconnectProcedure);
                return;
            }
            else if (mWaitingPong && Utility.IsTimeUp(Environment.TickCount, mLastPingTick, GameConfig.NetworkCfg.RequestTimeoutms))
            {
                // 超时没收到返回
                mWaitingPong = false;
                SwitchProcedure(mReconnectProcedure);
                return;
            }
        }

        // mLastPingTick is reset after sending so the next ping waits a full interval; while a
        // procedure is active no ping is sent.
        if (Utility.IsTimeUp(Environment.TickCount, mLastPingTick, GameConfig.NetworkCfg.PingPongIntervalms) && null == mCurrentProcedure)
        {
            SendPing();
            mLastPingTick = Environment.TickCount;
        }
    }

    void OnSendMessage(OPCODE opcode)
    {
        // Messages sent while a procedure runs are not tracked.
        if (null != mCurrentProcedure)
        {
            return;
        }

        // Any request with a known response opcode masks the screen until that reply arrives; the
        // pong wait is dropped so its timeout cannot fire in the meantime.
        OPCODE responseOpcode = OpcodeData.GetResponseOpcode(opcode);
        if (OPCODE.NONE != responseOpcode)
        {
            mWaitOpcode = responseOpcode;

            UnityEngine.Debugger.Log("Reconnecter::OnSendMessage:等待返回的消息：" + mWaitOpcode);

            mWaitingPong = false;

            SwitchProcedure(mMaskProcedure);
            return;
        }

        // Other messages, and pings while pong waiting is off, change nothing.
        if (OPCODE.LOGIN_C_PING != opcode || !mNeedWaitPong)
        {
            return;
        }

        mWaitOpcode = OPCODE.LOGIN_S_PONG;

        UnityEngine.Debugger.Log("Reconnecter::OnSendMessage:等待返回的消息：" + mWaitOpcode);

        mWaitingPong = true;
        mLastPingTick = Environment.TickCount;
    }

    void OnRecvMessage(OPCODE opcode)
    {
        // A pong counts only while one is awaited; it clears the wait so the timeout check in
        // Update stops.
        if (OPCODE.LOGIN_S_PONG == opcode && mWaitingPong)
        {
            mWaitOpcode = OPCODE.NONE;

            mWaitingPong = false;
        }
    }

    void SendPing()
    {
        if (mCurrentProcedure != null)
        {
            return;
        }

        C_PING c = new C_PING();
        // The ping carries ReconnectCache.RecvNumber as client_recv_number.
        c.client_recv_number = Data.ReconnectCache.RecvNumber;

        Session.SendMessage<C_PING>(OPCODE.LOGIN_C_PING, c);

        if (Application.isEditor)
        {
            UnityEngine.Debugger.Log("ReconnectController::SendPing:" + Data.ReconnectCache.RecvNumber);
        }
    }

    /// <summary>
    /// End runs on the old procedure before the field changes, and passing null simply stops the
    /// current one.
    /// </summary>
    public void SwitchProcedure(ReconnectProcedure procedure)
    {
        if (mCurrentProcedure != null)
        {
            mCurrentProcedure.End();
        }

        mCurrentProcedure = procedure;

        if (mCurrentProcedure != null)
        {
            mCurrentProcedure.Start();
        }
    }


    /// <summary>
    /// mInstance is set by a Reconnecter's Awake, so once one exists this returns early.
    /// </summary>
    public static void Initialize()
    {
        if (null != mInstance)
        {
            return;
        }

        UnityEngine.Object res = ResourceManager.Load("Prefab/Common", "Reconnecter");
        GameObject resGo = UnityEngine.Object.Instantiate(res) as UnityEngine.GameObject;

        resGo.transform.localScale = Vector3.one;
        resGo.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// The current procedure is ended before the object is destroyed, so its OnEnd still runs.
    /// </summary>
    public static void Destroy()
    {
        if (null == mInstance)
        {
            return;
        }

        mInstance.SwitchProcedure(null);

        UnityEngine.Object.Destroy(mInstance.gameObject);
    }
}
