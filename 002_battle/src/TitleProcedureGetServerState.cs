/*
 * Title-screen step that asks an HTTP endpoint for the server state before asset bundles load.
 * When the local CheckServerState flag is off, it moves straight to TitleProcedureLoadAssetBundle.
 * Otherwise it checks reachability, sends a GET carrying the hex-encoded bundle id and platform,
 * and parses the JSON reply. On success it records the game server address and developer team id,
 * then moves on unless the server reports maintenance. Most failures show an alert whose OK
 * re-enables PanelBtn, and tapping that button re-runs the whole check. An unparsable reply
 * instead reloads the title scene.
 */
using UnityEngine;

public class TitleProcedureGetServerState : TitleProcedure
{
    public TitleProcedureGetServerState(TitleController controller)
        : base(controller)
    {
    }

    protected override void OnStart()
    {
        if (GameConfig.LocalCfg.CheckServerState)
        {
            mController.TitleUI.UpdateCheckText.gameObject.SetActive(false);
            mController.TitleUI.PanelBtn.gameObject.SetActive(false);

            mController.TitleUI.UpdateCheckText.text = DbcManager.GetUIText(garravex.UITextTitle.text_getting_server_state);
            // Listeners are cleared before one is added, so entering this step again does not
            // stack handlers and one tap starts one retry.
            mController.TitleUI.PanelBtn.onClick.RemoveAllListeners();
            mController.TitleUI.PanelBtn.onClick.AddListener(OnPanelClick);
            CheckNetwork();
            
        }
        else
        {
            mController.SwitchProcedure(new TitleProcedureLoadAssetBundle(mController));
        }
    }

    protected override void OnEnd()
    {
    }

    protected override void OnUpdate()
    {
    }

    void GetServerState()
    {
        string url = GetServerStateUrl();
        // The reply, failed or not, arrives in OnGetServerState.
        WWWUtility.HttpGet(mController, url, OnGetServerState, 1, GameConfig.NetworkCfg.ConnectRetryIntervalms);
    }

    void CheckNetwork()
    {
        // Only a NotReachable report is caught here; a network that looks reachable can still fail
        // inside the request.
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            ShowAlert(
                DbcManager.GetUIText(garravex.UITextTitle.alert_cannot_connect_network),
                OnAlertOkClick);
        }
        else
        {
            // The status text becomes visible only once a request is actually sent.
            mController.TitleUI.UpdateCheckText.gameObject.SetActive(true);
            // 从服务器获取
            GetServerState();
        }
    }

    void ShowAlert(string content, Callback call)
    {
        // PanelBtn stays hidden while an alert is open, so no retry can start behind it; the
        // alert's callback decides whether the button comes back.
        mController.TitleUI.UpdateCheckText.gameObject.SetActive(false);
        mController.TitleUI.PanelBtn.gameObject.SetActive(false);

        GameUI.Open(garravex.PanelId.alert, content, call);
    }

    string GetServerStateUrl()
    {
        string baseUrl = GameConfig.GetUrl(GameConfig.PHPCfg.UrlGetServerState);
        Debugger.Log("TitleProcedureGetServerState::GetServerStateUrl, url=" + baseUrl);
        var sendInfo = new SendInfo()
        {
            bundle_id = Application.bundleIdentifier,
            platform = Utility.GetPlatformName(),
        };
        
        string postJson = Newtonsoft.Json.JsonConvert.SerializeObject(sendInfo);
        // The JSON payload is hex-encoded by Bin2Hex before it goes into the query string. The
        // time parameter takes the current UTC value on every call.
        return string.Format("{0}?send_info={1}&time={2}", baseUrl, Utility.Bin2Hex(postJson), Utility.GetUtcNow());
    }

    void OnGetServerState(WWW www)
    {
        // A transport error leads to an alert whose OK re-enables PanelBtn for a retry.
        if(www.error != null)
        {
            ShowAlert(
                DbcManager.GetUIText(garravex.UITextTitle.alert_connect_network_timeout),
                OnAlertOkClick);

            Debugger.LogErrorFormat("获取服务器状态信息失败，error = {0}, url = {1}", www.error, www.url);
            return;
        }

        string result = www.text;
        ServerStateInfo stateInfo;
        // A body that does not parse as ServerStateInfo offers no retry; its alert's callback
        // reloads the title scene.
        if(!Utility.TryFromJson<ServerStateInfo>(result, out stateInfo))
        {
            ShowAlert(
                DbcManager.GetUIText(garravex.UITextTitle.alert_parse_server_state_failed),
                OnReenterGameClick
                );

            Debugger.LogError("ServerStateInfo解析失败，stateInfo为null：" + result);
            return;
        }

        switch (stateInfo.error_code)
        {
            case ServerStateInfo.ErrorCode.ok:
                Debugger.LogFormat("获取的服务器ip:{0}, port:{1}, url:{2}",
                    stateInfo.connect_cfg.game_server_ip_or_dns, stateInfo.connect_cfg.game_server_port, www.url);

                // The address is applied before the maintenance check, so it is set even when the
                // step then stops at the maintenance alert.
                GameConfig.SetGameServerIp(stateInfo.connect_cfg.game_server_ip_or_dns, stateInfo.connect_cfg.game_server_port);

                GameConfig.LocalCfg.DeveloperTeamId = stateInfo.developer_team_id;


                    Debugger.Log("从数据库获取的提审状态：" + stateInfo.is_submit_version);

                if (stateInfo.is_server_maintaining)
                {
                    ShowAlert(
                        string.Format(DbcManager.GetUIText(garravex.UITextTitle.alert_server_is_maintaining), Mathf.CeilToInt(stateInfo.maintain_remaining_second/60f)),
                        OnAlertOkClick);
                }
                else
                {
                    mController.SwitchProcedure(new TitleProcedureLoadAssetBundle(mController));
                }
                break;
            // Any non-ok code, including a value missing from the enum, is treated as a failure
            // that can be retried.
            default:
                ShowAlert(
                    DbcManager.GetUIText(garravex.UITextTitle.alert_get_server_state_failed),
                    OnAlertOkClick);
                Debugger.LogError("获取服务器状态失败，错误码：" + stateInfo.error_code);
                break;
        }
    }

    void OnReenterGameClick()
    {
        SceneLoader.Load(SceneType.title, SceneType.nil);
    }

    void OnAlertOkClick()
    {
        // This brings back the full-screen button, so the next tap runs OnPanelClick.
        mController.TitleUI.PanelBtn.gameObject.SetActive(true);
    }

    void OnPanelClick()
    {
        // The button is hidden first, so a quick second tap cannot start a second check.
        mController.TitleUI.PanelBtn.gameObject.SetActive(false);
        CheckNetwork();
    }

    /// <summary>
    /// Request payload that is serialized to JSON; the field names become the keys that are sent.
    /// </summary>
    class SendInfo
    {
        public string bundle_id;
        public string platform;    // android/ios
    }

    /// <summary>
    /// Reply shape filled from JSON, so the field names must match the reply's keys. connect_cfg is
    /// read only when error_code is ok.
    /// </summary>
    class ServerStateInfo
    {
        public enum ErrorCode
        {
            ok = 0,
            could_not_read_client_config_info_json = 1,
            get_connect_config_failed = 2,
            get_developer_team_id_failed = 3,
            open_config_db_failed = 4,
            open_houtai_db_failed = 5,
        }

        public ErrorCode error_code;

        public bool is_submit_version;
        public bool is_server_maintaining;
        public int maintain_remaining_second;

        public GameServerIp connect_cfg;

        public string developer_team_id;

        public class GameServerIp
        {
            public string game_server_ip_or_dns;
            public int game_server_port;
        }
    }

}
