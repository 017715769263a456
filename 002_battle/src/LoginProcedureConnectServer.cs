/*
 * Connects the common session to the game server and retries automatically before asking the
 * player. A failed attempt starts a timed wait that OnUpdate ends after ConnectRetryIntervalms; it
 * then checks the network and makes a new attempt. On success the flow moves to the session
 * handshake. Once the retries are used up an alert is shown, and its OK starts over with a fresh
 * retry count.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Threading;
using System.Security.Cryptography;

public class LoginProcedureConnectServer : TitleProcedure
{
    /// <summary>
    /// The number of automatic retries made since the last StartConnect; OnConnect allows up to
    /// three.
    /// </summary>
    private int mRetryCount;
    private bool mRetrying;
    private int mRetryStartTime;

    public LoginProcedureConnectServer(TitleController controller) : base(controller)
    {
    }

    protected override void OnStart()
    {
        mController.TitleUI.UpdateCheckText.gameObject.SetActive(true);
        mController.TitleUI.PanelBtn.gameObject.SetActive(false);

        mController.TitleUI.UpdateCheckText.text = DbcManager.GetUIText(garravex.UIText.text_connecting_server); ;

        StartConnect();
    }

    protected override void OnEnd()
    {
        ActivityIndicator.End();
    }

    protected override void OnUpdate()
    {
        if (mRetrying && Utility.IsTimeUp(System.Environment.TickCount, mRetryStartTime, GameConfig.NetworkCfg.ConnectRetryIntervalms))
        {
            // The flag is cleared before the next attempt so the wait fires once per failure.
            mRetrying = false;
            CheckNetwork();
        }
    }

    void CheckNetwork()
    {
        // An unreachable network shows an alert without retrying further; only its OK restarts the
        // flow.
        if (UnityEngine.Application.internetReachability == NetworkReachability.NotReachable)
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UITextTitle.alert_cannot_connect_network), new Callback(OnAlertOkClick));
        }
        else
        {
            DoConnect();
        }
    }

    void StartConnect()
    {
        mRetryCount = 0;
        CheckNetwork();
    }

    void Retry()
    {
        ++mRetryCount;
        mRetrying = true;
        mRetryStartTime = System.Environment.TickCount;
    }

    void DoConnect()
    {
        ActivityIndicator.Begin();

        // A log-in starts a new session: nothing sent in an earlier one is resent after a reconnect.
        Data.ReconnectCache.Clear();
        Session.Connect(SessionType.Common, GameConfig.RemoteCfg.GameServerIpOrDns, GameConfig.RemoteCfg.GameServerPort, GameConfig.NetworkCfg.ConnectTimeoutms, OnConnect, true);
    }

    void ConnectFailed(string text)
    {
        ActivityIndicator.End();
        GameUI.Open(garravex.PanelId.alert, text, new Callback(OnAlertOkClick));
    }

    private void OnConnect(AsyncSocket.ConnectResult result)
    {
        if (AsyncSocket.ConnectResult.Success == result)
        {
            mController.SwitchProcedure(new LoginProcedureAuthSession(mController));
        }
        else if (mRetryCount < 3)
        {
            Retry();
        }
        else if (result == AsyncSocket.ConnectResult.Timeout)
        {
            ConnectFailed(DbcManager.GetUIText(garravex.UITextTitle.alert_connect_game_server_timeout));
        }
        else
        {
            ConnectFailed(DbcManager.GetUIText(garravex.UITextTitle.alert_connect_game_server_failed));
        }
    }

    void OnAlertOkClick()
    {
        StartConnect();
    }
}
