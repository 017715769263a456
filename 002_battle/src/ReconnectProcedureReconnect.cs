/*
 * The active reconnect stage. It shows the mask and wait widgets, opens a new connection to the
 * game server and authenticates again, by account and password or by the stored session signature.
 * After authentication it sends C_RECONNECT with the reconnect cache's RecvNumber. On success it
 * passes the server's count to the cache, resets its numbering and resends every cached raw
 * message. When S_RECONNECT_COMPLETED arrives, it acknowledges and switches the controller to
 * null. A failed connect is retried after a fixed interval; after three failed attempts, control
 * passes to the controller's retry procedure.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using pb;
using garravex;
using pb.login;

public class ReconnectProcedureReconnect : ReconnectProcedure
{
    /// <summary>
    /// Counts failed connects in this start; OnServerConnected compares it against 2.
    /// </summary>
    private int mRetryCount;
    /// <summary>
    /// True between a failed connect and the next attempt; OnUpdate polls it.
    /// </summary>
    private bool mRetrying;
    /// <summary>
    /// Tick count at the last failure; the retry interval is measured from here.
    /// </summary>
    private int mRetryTime;

    public ReconnectProcedureReconnect(Reconnecter controller)
        : base(controller)
    {
    }

    protected override void OnStart()
    {
        this.RegisterProtocolEvent<S_AUTH_SESSION>(OPCODE.LOGIN_S_AUTH_SESSION, OnAuthSession);
        this.RegisterProtocolEvent<S_DEVELOP_AUTH_SESSION>(OPCODE.LOGIN_S_DEVELOP_AUTH_SESSION, OnDevelopAuthSession);
        this.RegisterProtocolEvent<S_RECONNECT>(OPCODE.LOGIN_S_RECONNECT, OnReconnect);
        this.RegisterProtocolEvent<S_RECONNECT_COMPLETED>(OPCODE.LOGIN_S_RECONNECT_COMPLETED, OnReconnectCompleted);

        Debugger.Log("当前连接过程：" + GetType());

        mController.Mask.SetActive(true);
        mController.Wait.SetActive(true);
        // Reset on each start, so every reconnect gets the full three attempts.
        mRetryCount = 0;
        Connect2Server();
    }

    protected override void OnUpdate()
    {
        if (mRetrying)
        {
            // Waits until ConnectRetryIntervalms has passed since the failure. The flag is then
            // cleared before connecting, so the attempt is not repeated every frame.
            if (!Utility.IsTimeUp(System.Environment.TickCount, mRetryTime, GameConfig.NetworkCfg.ConnectRetryIntervalms))
            {
                return;
            }
            mRetrying = false;
            Connect2Server();
        }
    }

    protected override void OnEnd()
    {
        mController.Mask.SetActive(false);
        mController.Wait.SetActive(false);
    }

    /// <summary>
    /// Only schedules the next attempt; OnUpdate makes it after the interval.
    /// </summary>
    private void Retry()
    {
        mRetryCount++;
        mRetrying = true;
        mRetryTime = System.Environment.TickCount;
    }

    /// <summary>
    /// An asynchronous connect bounded by ConnectTimeoutms; success or failure arrives in
    /// OnServerConnected.
    /// </summary>
    private void Connect2Server()
    {
        Session.Connect(SessionType.Common,
            GameConfig.RemoteCfg.GameServerIpOrDns,
            GameConfig.RemoteCfg.GameServerPort,
            GameConfig.NetworkCfg.ConnectTimeoutms,
            OnServerConnected,
            false);
    }

    private void SendAuthSession()
    {
        // UseAccountPassword selects the developer login with account and password. Otherwise the
        // account is sent with the utc and signature held by PlayerDataMgr.
        if (GameConfig.LocalCfg.UseAccountPassword)
        {
            Session.SendMessage(OPCODE.LOGIN_C_DEVELOP_AUTH_SESSION, new C_DEVELOP_AUTH_SESSION()
            {
                account = Data.PlayerDataMgr.Account,
                password = Data.PlayerDataMgr.Password,
            });
        }
        else
        {
            Session.SendMessage(OPCODE.LOGIN_C_AUTH_SESSION, new C_AUTH_SESSION()
            {
                account = Data.PlayerDataMgr.Account,
                utc = Data.PlayerDataMgr.AuthSessionUtc,
                sig = Data.PlayerDataMgr.AuthSessionSig,
            });
        }
    }

    private void OnServerConnected(AsyncSocket.ConnectResult result)
    {
        if (result == AsyncSocket.ConnectResult.Success)
        {
            SendAuthSession();
        }
        else
        {
            // Attempt 1 fails with count 0, so it retries and the count becomes 1. Attempt 2 fails
            // with count 1, so it retries and the count becomes 2. Attempt 3 fails with count 2
            // and hands over to RetryProcedure.
            if (mRetryCount >= 2)
            {
                mController.SwitchProcedure(mController.RetryProcedure);
            }
            else
            {
                Retry();
            }
        }
    }

    private void OnAuthSession(S_AUTH_SESSION msg)
    {
        switch (msg.result)
        {
            case S_AUTH_SESSION.ErrorCode.OK:
                {
                    // Once authenticated, asks the server to resume the session and sends the
                    // reconnect cache's RecvNumber.
                    Session.SendMessage(OPCODE.LOGIN_C_RECONNECT, new C_RECONNECT
                    {
                        client_recv_number = Data.ReconnectCache.RecvNumber,
                    });
                    break;
                }
            case S_AUTH_SESSION.ErrorCode.BANNED:
                {
                    // A ban reply without its free time is only logged; the banned panel still
                    // opens with whatever banned_free_utc holds.
                    if (!msg.banned_free_utcSpecified)
                    {
                        Debugger.LogError("S_AUTH_SESSION失败，封号，但banned_free_utcSpecified为false");
                    }

                    GameUI.Open(PanelId.account_banned, msg.banned_free_utc);
                    break;
                }
            // Any other result opens the reenter panel with a generic error text. This procedure
            // stays current and schedules no retry.
            default:
                {
                    Debugger.LogError("S_AUTH_SESSION失败，错误码：" + msg.result);
                    GameUI.Open(PanelId.reenter, DbcManager.GetUIText(UIText.alert_unknow_error));
                    break;
                }
        }
    }

    /// <summary>
    /// Handles the account-and-password login the same way as OnAuthSession, except that a wrong
    /// password shows its own text on the reenter panel.
    /// </summary>
    private void OnDevelopAuthSession(S_DEVELOP_AUTH_SESSION msg)
    {
        switch (msg.result)
        {
            case S_DEVELOP_AUTH_SESSION.ErrorCode.OK:
                {
                    Session.SendMessage(OPCODE.LOGIN_C_RECONNECT, new C_RECONNECT
                    {
                        client_recv_number = Data.ReconnectCache.RecvNumber,
                    });
                    break;
                }
            case S_DEVELOP_AUTH_SESSION.ErrorCode.PASSWORD_ERROR:
                {
                    GameUI.Open(PanelId.reenter, DbcManager.GetUIText(UIText.alert_password_error));
                    break;
                }
            default:
                {
                    Debugger.LogError("S_DEVELOP_AUTH_SESSION失败，错误码：" + msg.result);
                    GameUI.Open(PanelId.reenter, DbcManager.GetUIText(UIText.alert_unknow_error));
                    break;
                }
        }
    }

    private void OnReconnect(S_RECONNECT msg)
    {
        switch (msg.result)
        {
            case S_RECONNECT.ErrorCode.OK:
                {
                    // Remove gets the server's count before GetDataList, so the list resent below
                    // reflects that removal.
                    Data.ReconnectCache.Remove(msg.server_recv_number);
				Data.ReconnectCache.ResetNumber();
				List<ReconnectCacheManager.CacheData> dataList = Data.ReconnectCache.GetDataList();
				for (int i = 0; i < dataList.Count; ++i)
				{
					ReconnectCacheManager.CacheData data = dataList[i];
					// Each entry's stored Data goes out through SendRaw on the Common session
					// instead of being encoded again by SendMessage.
					Session.SendRaw(SessionType.Common, data.Data);
				}
                    break;
                }
            // A refused reconnect loads the title scene; this handler does not switch the
            // controller itself.
            default:
                {
                    Debugger.Log("断线重连失败，错误码：" + msg.result);
                    SceneLoader.Load(SceneType.title, SceneType.nil);
                    break;
                }
        }
    }

    /// <summary>
    /// Acknowledges the server first, then ends the reconnect flow by switching the controller to
    /// null.
    /// </summary>
    private void OnReconnectCompleted(S_RECONNECT_COMPLETED msg)
    {
        Session.SendMessage(OPCODE.LOGIN_C_RECONNECT_COMPLETED_RESPONSE, new C_RECONNECT_COMPLETED_RESPONSE());
        mController.SwitchProcedure(null);
    }
}
