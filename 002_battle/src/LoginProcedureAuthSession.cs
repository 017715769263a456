/*
 * Drives the session handshake with the game server once the socket is up. Depending on
 * GameConfig.LocalCfg.UseAccountPassword, it sends either an account-and-password request or an
 * account, utc and sig request. An OK reply takes a new user straight to touch-to-start, and takes
 * an existing user through a user login that ends on S_ENTER_WORLD. Each request arms a timer via
 * PrepareConnect, and OnUpdate treats a missing reply as a connection failure. After a failure,
 * tapping the panel button checks reachability, reconnects and resends the session request from
 * OnConnect.
 */
using pb;
using pb.login;
using UnityEngine;
using UnityEngine.UI;

public class LoginProcedureAuthSession : TitleProcedure
{
    /// <summary>
    /// mPrepareConnect is true while a request awaits its reply, and mPrepareConnectTime holds the
    /// TickCount when it was sent; OnUpdate compares the two against RequestTimeoutms.
    /// </summary>
    private bool mPrepareConnect;
    private int mPrepareConnectTime;

    public LoginProcedureAuthSession(TitleController controller) : base(controller)
    {
    }

    protected override void OnStart()
    {
        this.RegisterProtocolEvent<S_AUTH_SESSION>(OPCODE.LOGIN_S_AUTH_SESSION, OnAuthSession);
        this.RegisterProtocolEvent<S_DEVELOP_AUTH_SESSION>(OPCODE.LOGIN_S_DEVELOP_AUTH_SESSION, OnDevelopAuthSession);
        this.RegisterProtocolEvent<S_ENTER_WORLD>(OPCODE.LOGIN_S_ENTER_WORLD, OnEnterWorld);

        mController.TitleUI.PanelBtn.gameObject.SetActive(false);
        mController.TitleUI.TouchToStartBtn.gameObject.SetActive(false);

        mController.TitleUI.UpdateCheckText.text = DbcManager.GetUIText(garravex.UIText.text_getting_info_from_server); ;

        // Listeners are cleared first so that only OnPanelClick runs on a tap, even if an earlier
        // step added its own.
        mController.TitleUI.PanelBtn.onClick.RemoveAllListeners();
        mController.TitleUI.PanelBtn.onClick.AddListener(OnPanelClick);

        // With no network nothing is sent; the alert's OK reveals the panel button, and a tap on
        // it goes through CheckNetwork, which reconnects before resending.
        if (UnityEngine.Application.internetReachability == NetworkReachability.NotReachable)
        {
            mController.TitleUI.UpdateCheckText.gameObject.SetActive(false);
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UITextTitle.alert_cannot_connect_network), new Callback(OnAlertOkClick));
        }
        else
        {
            mController.TitleUI.UpdateCheckText.gameObject.SetActive(true);
            SendAuthSession();
        }
    }

    protected override void OnEnd()
    {
        ActivityIndicator.End();
    }

    protected override void OnUpdate()
    {
        // Fires only while a request is in flight; ConnectFailed closes the socket and disarms the
        // flag, so it fires once per request.
        if (mPrepareConnect && Utility.IsTimeUp(System.Environment.TickCount, mPrepareConnectTime, GameConfig.NetworkCfg.RequestTimeoutms))
        {
            ConnectFailed();
        }
    }

    void OnAuthSession(S_AUTH_SESSION msg)
    {
        mPrepareConnect = false;
        ActivityIndicator.End();

        switch (msg.result)
        {
            case S_AUTH_SESSION.ErrorCode.OK:
                // New users stop here; existing users send C_USER_LOGIN and wait for
                // S_ENTER_WORLD.
                if (msg.new_user)
                {
                    mController.SwitchProcedure(new LoginProcedureTouchToStart(mController, true));
                }
                else
                {
                    SendUserLogin();
                }
                break;

            case S_AUTH_SESSION.ErrorCode.BANNED:
                // A missing banned_free_utc is only logged; the banned panel opens with whatever
                // value the message holds.
                if (!msg.banned_free_utcSpecified)
                    UnityEngine.Debugger.LogError("S_AUTH_SESSION失败，封号，但banned_free_utcSpecified为false");
                GameUI.Open(garravex.PanelId.account_banned, msg.banned_free_utc);
                break;

            default:
                UnityEngine.Debugger.LogError("S_AUTH_SESSION失败，错误码：" + msg.result);
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_unknow_error), new Callback(OnAuthAlertOkClick));
                break;
        }
    }

    void OnDevelopAuthSession(S_DEVELOP_AUTH_SESSION msg)
    {
        mPrepareConnect = false;
        ActivityIndicator.End();

        switch (msg.result)
        {
            case S_DEVELOP_AUTH_SESSION.ErrorCode.OK:
                if (msg.new_user)
                {
                    mController.SwitchProcedure(new LoginProcedureTouchToStart(mController, true));
                }
                else
                {
                    SendUserLogin();
                }
                break;
            // A wrong password shows an alert and returns to the start-login step at once, without
            // waiting for the alert to be dismissed.
            case S_DEVELOP_AUTH_SESSION.ErrorCode.PASSWORD_ERROR:
                GameUI.Open(garravex.PanelId.alert, "密码错误");
                mController.SwitchProcedure(new LoginProcedureStartLogin(mController));
                break;
            default:
                UnityEngine.Debugger.LogError("S_DEVELOP_AUTH_SESSION失败，错误码：" + msg.result);
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_unknow_error), new Callback(OnAuthAlertOkClick));
                break;
        }
    }

    /// <summary>
    /// Arrives after SendUserLogin; the false flag separates this path from the new-user path,
    /// which passes true.
    /// </summary>
    void OnEnterWorld(S_ENTER_WORLD msg)
    {
        mController.SwitchProcedure(new LoginProcedureTouchToStart(mController, false));
    }

    void SendAuthSession()
    {
        // Arms the reply timeout before sending, so the clock covers the whole round trip.
        PrepareConnect();

        ActivityIndicator.Begin();
        // Develop mode sends the stored password; otherwise the account is sent with the stored
        // utc and sig.
        if (GameConfig.LocalCfg.UseAccountPassword)
        {
            Session.SendMessage(OPCODE.LOGIN_C_DEVELOP_AUTH_SESSION, 
                new C_DEVELOP_AUTH_SESSION()
                {
                    account = Data.PlayerDataMgr.Account,
                    password = Data.PlayerDataMgr.Password
                });
        }
        else
        {
            Session.SendMessage(OPCODE.LOGIN_C_AUTH_SESSION,
                new C_AUTH_SESSION()
                {
                    account = Data.PlayerDataMgr.Account,
                    utc = Data.PlayerDataMgr.AuthSessionUtc,
                    sig = Data.PlayerDataMgr.AuthSessionSig
                });

            UnityEngine.Debugger.LogFormat("account:{0}, utc:{1}", Data.PlayerDataMgr.Account, Data.PlayerDataMgr.AuthSessionUtc);
        }
    }

    void SendUserLogin()
    {
        // Re-arms the same timer, so an S_ENTER_WORLD that never arrives also ends in
        // ConnectFailed.
        PrepareConnect();

        ActivityIndicator.Begin();

        Session.SendMessage<C_USER_LOGIN>(OPCODE.LOGIN_C_USER_LOGIN, new C_USER_LOGIN());
    }

    /// <summary>
    /// Reached from the panel button after an alert; a network that is still unreachable shows the
    /// alert again instead of connecting.
    /// </summary>
    void CheckNetwork()
    {
        if (UnityEngine.Application.internetReachability == NetworkReachability.NotReachable)
        {
            ActivityIndicator.End();

            mController.TitleUI.UpdateCheckText.gameObject.SetActive(false);
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UITextTitle.alert_cannot_connect_network), new Callback(OnAlertOkClick));
        }
        else
        {
            mController.TitleUI.UpdateCheckText.gameObject.SetActive(true);
            DoConnect();
        }
    }

    void PrepareConnect()
    {
        mPrepareConnect = true;
        mPrepareConnectTime = System.Environment.TickCount;
    }

    void DoConnect()
    {
        ActivityIndicator.Begin();

        // The reply timer is not armed during the connect itself; success or failure comes back
        // through OnConnect.
        Session.Connect(SessionType.Common, GameConfig.RemoteCfg.GameServerIpOrDns, GameConfig.RemoteCfg.GameServerPort, GameConfig.NetworkCfg.ConnectTimeoutms, OnConnect, false);
    }

    /// <summary>
    /// Closes the common session and disarms the timer so OnUpdate stops checking, then shows the
    /// timeout alert, whose OK brings back the panel button.
    /// </summary>
    void ConnectFailed()
    {
        Session.Close(SessionType.Common);
        mPrepareConnect = false;

        ActivityIndicator.End();

        mController.TitleUI.UpdateCheckText.gameObject.SetActive(false);
        GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UITextTitle.alert_connect_network_timeout), new Callback(OnAlertOkClick));
    }

    private void OnConnect(AsyncSocket.ConnectResult result)
    {
        if (AsyncSocket.ConnectResult.Success == result)
        {
            SendAuthSession();
        }
        else
        {
            ConnectFailed();
        }
    }

    void OnAlertOkClick()
    {
        mController.TitleUI.PanelBtn.gameObject.SetActive(true);
    }

    void OnPanelClick()
    {
        mController.TitleUI.PanelBtn.gameObject.SetActive(false);
        CheckNetwork();
    }

    /// <summary>
    /// Used by the error alerts to send the player back to choosing a login.
    /// </summary>
    void OnAuthAlertOkClick()
    {
        mController.SwitchProcedure(new LoginProcedureStartLogin(mController));
    }
}
