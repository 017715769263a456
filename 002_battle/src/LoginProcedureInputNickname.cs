/*
 * Handles nickname entry and the server handshake that creates a new account. A valid confirm
 * click either sends create-user at once (the first click) or connects to the game server and
 * authenticates first (later clicks, or any click when resetGame is set). Replies chain in order:
 * auth OK sends create-user, create-user OK sends user-login, and enter-world switches to the city
 * procedure. Each send arms a timeout through mPrepareConnect and mPrepareConnectTime, which
 * OnUpdate checks; the auth and create-user reply handlers and ConnectFailed disarm it.
 */
using pb;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 输入昵称
/// </summary>
public class LoginProcedureInputNickname : TitleProcedure
{
    /// <summary>
    /// 再重进时是否重置游戏
    /// </summary>
    private bool mResetGame;

    /// <summary>
    /// 玩家输入的昵称
    /// </summary>
    private string mNickname;

    /// <summary>
    /// 准备连接游戏服务器
    /// </summary>
    private bool mPrepareConnect;

    /// <summary>
    /// 准备连接游戏服务器时时间
    /// </summary>
    private int mPrepareConnectTime;

    /// <summary>
    /// 创建过程
    /// </summary>
    /// <param name="controller">控制器</param>
    /// <param name="resetGame">再重进时是否重置游戏</param>
    public LoginProcedureInputNickname(TitleController controller, bool resetGame) : base(controller)
    {
        // When true, the confirm button goes straight to the connect-and-authenticate path instead
        // of sending create-user over the current session.
        mResetGame = resetGame;
    }

    /// <summary>
    /// 过程开始
    /// </summary>
    protected override void OnStart()
    {
        // All four reply handlers are registered before any request can be sent, because the reply
        // chain passes through each of them in turn.
        this.RegisterProtocolEvent<login.S_AUTH_SESSION>(OPCODE.LOGIN_S_AUTH_SESSION, OnAuthSession);
        this.RegisterProtocolEvent<login.S_DEVELOP_AUTH_SESSION>(OPCODE.LOGIN_S_DEVELOP_AUTH_SESSION, OnDevelopAuthSession);
        this.RegisterProtocolEvent<login.S_CREATE_USER>(OPCODE.LOGIN_S_CREATE_USER, OnCreateUser);
        this.RegisterProtocolEvent<login.S_ENTER_WORLD>(OPCODE.LOGIN_S_ENTER_WORLD, OnEnterWorld);

        // Marks the player as new, so the city procedure clears this user's save when it is
        // entered.
        Data.PlayerDataMgr.IsNewUser = true;
        // Shows the title UI with only the nickname container visible: the intro, background,
        // title, update text and both start buttons are hidden.
        mController.TitleUI.gameObject.SetActive(true);
        mController.IntroPlayer.gameObject.SetActive(false);
        mController.TitleUI.Background.SetActive(false);
        mController.TitleUI.TitleContainer.SetActive(false);
        mController.TitleUI.NicknameContainer.SetActive(true);
        mController.TitleUI.UpdateCheckText.gameObject.SetActive(false);
        mController.TitleUI.PanelBtn.gameObject.SetActive(false);
        mController.TitleUI.TouchToStartBtn.gameObject.SetActive(false);
        mController.TitleUI.NicknameInputText.text = DbcManager.GetUIText(garravex.UIText.text_please_input_nickname);
        mController.TitleUI.NicknameBtnName.text = DbcManager.GetUIText(garravex.UITextTitle.btn_ok);
        mController.TitleUI.NicknameInput.placeholder.GetComponent<Text>().text =
            DbcManager.GetUIText(garravex.UIText.text_nickname_input_placeholder);

        // Old handlers are cleared first, so exactly one confirm handler is bound, chosen by
        // mResetGame.
        mController.TitleUI.NicknameBtn.onClick.RemoveAllListeners();
        if (mResetGame)
        {
            mController.TitleUI.NicknameBtn.onClick.AddListener(OnNicknameSecondClick);
        }
        else
        {
            mController.TitleUI.NicknameBtn.onClick.AddListener(OnNicknameFirstClick);
        }
    }

    /// <summary>
    /// 过程结束
    /// </summary>
    protected override void OnEnd()
    {
        // Stops the busy indicator on exit, so it does not stay up when the procedure is switched
        // while a request is pending.
        ActivityIndicator.End();
    }

    /// <summary>
    /// 过程更新
    /// </summary>
    protected override void OnUpdate()
    {
        // While a request is pending, the ticks elapsed since mPrepareConnectTime are compared
        // with RequestTimeoutms. On timeout, ConnectFailed closes the session and shows an alert.
        if (mPrepareConnect)
        {
            if (Utility.IsTimeUp(Environment.TickCount, mPrepareConnectTime, GameConfig.NetworkCfg.RequestTimeoutms))
            {
                ConnectFailed();
            }
        }
    }

    /// <summary>
    /// 鉴权登录结果
    /// </summary>
    /// <param name="msg">消息体</param>
    private void OnAuthSession(login.S_AUTH_SESSION msg)
    {
        // A reply has arrived, so the pending-request timeout is disarmed before the result is
        // handled.
        mPrepareConnect = false;
        ActivityIndicator.End();

        switch (msg.result)
        {
            // Authentication succeeded on the new connection, so the stored nickname is submitted
            // next.
            case login.S_AUTH_SESSION.ErrorCode.OK:
                SendCreateUser();
                break;
            // The ban-expiry time is passed to the banned panel even when the message did not set
            // it; that case is only logged.
            case login.S_AUTH_SESSION.ErrorCode.BANNED:
                if (!msg.banned_free_utcSpecified)
                {
                    Debugger.LogError("S_AUTH_SESSION失败，封号，但banned_free_utcSpecified为false");
                }
                GameUI.Open(garravex.PanelId.account_banned, msg.banned_free_utc);
                break;
            // Any other code shows a generic alert, and its OK button returns to the start-login
            // procedure.
            default:
                Debugger.LogError("S_AUTH_SESSION失败，错误码：" + msg.result);
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_unknow_error), (Callback)OnAuthAlertOkClick);
                break;
        }
    }

    /// <summary>
    /// 开发鉴权登录结果
    /// </summary>
    /// <param name="msg">消息体</param>
    private void OnDevelopAuthSession(login.S_DEVELOP_AUTH_SESSION msg)
    {
        mPrepareConnect = false;
        ActivityIndicator.End();

        switch (msg.result)
        {
            case login.S_DEVELOP_AUTH_SESSION.ErrorCode.OK:
                SendCreateUser();
                break;
            // A wrong development password opens an alert and restarts login straight away,
            // without waiting for the alert to be dismissed.
            case login.S_DEVELOP_AUTH_SESSION.ErrorCode.PASSWORD_ERROR:
                GameUI.Open(garravex.PanelId.alert, "密码错误");
                mController.SwitchProcedure(new LoginProcedureStartLogin(mController));
                break;
            default:
                Debugger.LogError("S_DEVELOP_AUTH_SESSION失败，错误码：" + msg.result);
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_unknow_error), (Callback)OnAuthAlertOkClick);
                break;
        }
    }

    /// <summary>
    /// 创建角色结果
    /// </summary>
    /// <param name="msg">消息体</param>
    private void OnCreateUser(login.S_CREATE_USER msg)
    {
        mPrepareConnect = false;
        ActivityIndicator.End();

        switch (msg.result)
        {
            // The character was created, so logging in as that user comes next; the server's
            // enter-world reply finishes the chain.
            case login.S_CREATE_USER.ErrorCode.OK:
                SendUserLogin();
                break;
            // The procedure stays in place so the player can edit the nickname. The button is
            // bound to OnNicknameSecondClick by this point, so the retry reconnects and
            // authenticates again.
            case login.S_CREATE_USER.ErrorCode.NAME_ALREADY_USED:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_used_nickname));
                break;
            default:
                ActivityIndicator.End();
                Debugger.LogError("S_CREATE_USER失败, 错误码：" + msg.result);
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_unknow_error));
                break;
        }
    }

    /// <summary>
    /// 进入世界
    /// </summary>
    /// <param name="msg">消息体</param>
    private void OnEnterWorld(login.S_ENTER_WORLD msg)
    {
        // Entering the world ends nickname entry; the city procedure then saves the account
        // settings and loads the city scene.
        mController.SwitchProcedure(new LoginProcedureEnterCity(mController));
    }

    /// <summary>
    /// 发送用户登录请求
    /// </summary>
    private void SendUserLogin()
    {
        // Arms the reply timeout and shows the busy indicator; S_ENTER_WORLD is the reply that
        // moves the flow on.
        PrepareConnect();
        ActivityIndicator.Begin();
        Session.SendMessage(OPCODE.LOGIN_C_USER_LOGIN, new login.C_USER_LOGIN());
    }

    /// <summary>
    /// 发送创建角色请求
    /// </summary>
    private void SendCreateUser()
    {
        // Sends the nickname captured at the last valid confirm click. If no reply arrives in
        // time, the armed timeout ends in ConnectFailed.
        PrepareConnect();
        ActivityIndicator.Begin();
        var request = new login.C_CREATE_USER();
        request.user_name = mNickname;
        Session.SendMessage(OPCODE.LOGIN_C_CREATE_USER, request);
    }

    /// <summary>
    /// 发送连接成功后的鉴权登录请求
    /// </summary>
    private void SendAuthSession()
    {
        PrepareConnect();
        ActivityIndicator.Begin();

        // The same config flag that selects the development login task also selects the request:
        // either account and password, or account plus the auth UTC and signature held in player
        // data.
        if (GameConfig.LocalCfg.UseAccountPassword)
        {
            login.C_DEVELOP_AUTH_SESSION request = new login.C_DEVELOP_AUTH_SESSION();
            request.account = Data.PlayerDataMgr.Account;
            request.password = Data.PlayerDataMgr.Password;
            Session.SendMessage(OPCODE.LOGIN_C_DEVELOP_AUTH_SESSION, request);
        }
        else
        {
            login.C_AUTH_SESSION request = new login.C_AUTH_SESSION();
            request.account = Data.PlayerDataMgr.Account;
            request.utc = Data.PlayerDataMgr.AuthSessionUtc;
            request.sig = Data.PlayerDataMgr.AuthSessionSig;
            Session.SendMessage(OPCODE.LOGIN_C_AUTH_SESSION, request);
        }
    }

    /// <summary>
    /// 检测网络可用性
    /// </summary>
    private void CheckNetwork()
    {
        // With no network, no connection is attempted and only an alert is shown; the button stays
        // bound, so the player can try again.
        if (UnityEngine.Application.internetReachability == UnityEngine.NetworkReachability.NotReachable)
        {
            ActivityIndicator.End();
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UITextTitle.alert_cannot_connect_network));
        }
        else
        {
            DoConnect();
        }
    }

    /// <summary>
    /// 用户输入的昵称是否有效
    /// </summary>
    /// <returns>如果用户输入的昵称是否有效</returns>
    private bool IsNicknameValid(string nickname)
    {
        // Each failed check opens its own alert and returns false, so callers only need to return.
        // Null or empty text gets the please-input-nickname prompt.
        if (string.IsNullOrEmpty(nickname))
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.text_please_input_nickname));
            return false;
        }

        if (!common.Logic.CheckValid(nickname))
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_contain_illegal_character));
            return false;
        }

        return true;
    }

    /// <summary>
    /// 准备连接游戏服务器
    /// </summary>
    private void PrepareConnect()
    {
        // Environment.TickCount counts milliseconds, which matches the millisecond timeout
        // compared in OnUpdate.
        mPrepareConnect = true;
        mPrepareConnectTime = Environment.TickCount;
    }

    /// <summary>
    /// 开始连接
    /// </summary>
    private void DoConnect()
    {
        // Connects the common session using the configured connect timeout; OnConnect receives the
        // result.
        ActivityIndicator.Begin();
        Session.Connect(SessionType.Common, GameConfig.RemoteCfg.GameServerIpOrDns,
            GameConfig.RemoteCfg.GameServerPort, GameConfig.NetworkCfg.ConnectTimeoutms, OnConnect, false);
    }

    /// <summary>
    /// 连接游戏服务器失败
    /// </summary>
    private void ConnectFailed()
    {
        // Shared by failed connects and reply timeouts: it closes the session, disarms the timer
        // and hides the indicator before showing the timeout alert.
        Session.Close(SessionType.Common);
        mPrepareConnect = false;
        ActivityIndicator.End();
        GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UITextTitle.alert_connect_network_timeout));
    }

    /// <summary>
    /// 连接完成
    /// </summary>
    /// <param name="result">连接结果</param>
    private void OnConnect(AsyncSocket.ConnectResult result)
    {
        switch (result)
        {
            // Only a successful connect goes on to authentication; every other result is handled
            // as a failure.
            case AsyncSocket.ConnectResult.Success:
                SendAuthSession();
                break;
            default:
                ConnectFailed();
                break;
        }
    }

    /// <summary>
    /// 昵称确定按钮点击时回调
    /// </summary>
    private void OnNicknameFirstClick()
    {
        // The nickname is read at click time, so edits made after an alert are used.
        mNickname = mController.TitleUI.NicknameInput.text;
        if (!IsNicknameValid(mNickname))
        {
            return;
        }

        // The button is rebound before sending, so every later click takes the
        // connect-and-authenticate path.
        mController.TitleUI.NicknameBtn.onClick.RemoveAllListeners();
        mController.TitleUI.NicknameBtn.onClick.AddListener(OnNicknameSecondClick);

        // The first click sends create-user without calling DoConnect.
        if (UnityEngine.Application.internetReachability == UnityEngine.NetworkReachability.NotReachable)
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UITextTitle.alert_cannot_connect_network));
        }
        else
        {
            SendCreateUser();
        }
    }

    /// <summary>
    /// 昵称确定按钮点击时回调
    /// </summary>
    private void OnNicknameSecondClick()
    {
        mNickname = mController.TitleUI.NicknameInput.text;
        if (!IsNicknameValid(mNickname))
        {
            return;
        }
        // For a valid nickname the path runs CheckNetwork, DoConnect, OnConnect and
        // SendAuthSession, and the OK auth reply then sends create-user.
        CheckNetwork();
    }

    /// <summary>
    /// 鉴权失败提示框确认按钮点击时回调
    /// </summary>
    private void OnAuthAlertOkClick()
    {
        // Returns to the start-login procedure, which clears the stored login type, account,
        // password and auth data.
        mController.SwitchProcedure(new LoginProcedureStartLogin(mController));
    }
}
