/*
 * Asks a web endpoint whether this app build must be upgraded before the title flow continues.
 * When version checking is off in local config, it goes straight to copying data tables. Otherwise
 * it checks reachability, sends the platform, app version and bundle id as hex-encoded JSON in a
 * GET query, and acts on the returned error code. Retryable failures re-enable the full-screen
 * panel button, and tapping it repeats the check; unreadable replies reload the title scene
 * instead.
 */
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// 检查app升级
/// </summary>
public class TitleProcedureCheckAppUpgrade : TitleProcedure
{
    /// <summary>
    /// 创建过程
    /// </summary>
    /// <param name="controller">控制器</param>
    public TitleProcedureCheckAppUpgrade(TitleController controller) : base(controller)
    {

    }

    /// <summary>
    /// 过程开始
    /// </summary>
    protected override void OnStart()
    {
        if (!GameConfig.LocalCfg.CheckAppVersion)
        {
            mController.SwitchProcedure(new TitleProcedureCopyDbc(mController));
        }
        else
        {
            // The status text stays hidden until CheckNetwork actually sends a request; the panel
            // button is hidden and rebound, so a tap retries the check.
            mController.TitleUI.UpdateCheckText.gameObject.SetActive(false);
            mController.TitleUI.PanelBtn.gameObject.SetActive(false);
            mController.TitleUI.UpdateCheckText.text = DbcManager.GetUIText(garravex.UITextTitle.text_verifying_upgrade);
            mController.TitleUI.PanelBtn.onClick.RemoveAllListeners();
            mController.TitleUI.PanelBtn.onClick.AddListener(OnPanelClick);

            CheckNetwork();
        }
    }

    /// <summary>
    /// 过程结束
    /// </summary>
    protected override void OnEnd()
    {

    }

    /// <summary>
    /// 过程更新
    /// </summary>
    protected override void OnUpdate()
    {
        
    }

    /// <summary>
    /// app版本信息
    /// </summary>
    private class AppVersionInfo
    {
        /// <summary>
        /// 平台
        /// </summary>
        public string platform;

        /// <summary>
        /// app版本
        /// </summary>
        public string app_version;

        /// <summary>
        /// 包名
        /// </summary>
        public string bundle_id;
    }

    /// <summary>
    /// app更新信息
    /// </summary>
    private class AppUpgradeInfo
    {
        /// <summary>
        /// 错误码
        /// </summary>
        public ErrorCode error_code;

        /// <summary>
        /// app升级地址
        /// </summary>
        public string url_app_upgrade;

        /// <summary>
        /// 错误码
        /// </summary>
        public enum ErrorCode
        {
            /// <summary>
            /// 是最新的
            /// </summary>
            no_upgrade,

            /// <summary>
            /// 需要更新
            /// </summary>
            need_upgrade,

            /// <summary>
            /// 请等待服务器更新
            /// </summary>
            wait_server_upgrade,

            /// <summary>
            /// 未能读取客户端app版本信息
            /// </summary>
            could_not_read_client_version_info_json,

            /// <summary>
            /// 未能读取服务器app版本信息
            /// </summary>
            could_not_read_server_config_json,

            /// <summary>
            /// 配置中没有bundle_id
            /// </summary>
            bundle_id_not_exist,
        }
    }

    /// <summary>
    /// 获取app版本
    /// </summary>
    private void GetAppVersion()
    {
        // 命令
        string url = GetCheckAppUpgradeUrl();

        ////////////////// 依次处理 ///////////////////
        // 校验app更新
        WWWUtility.HttpGet(mController, url, OnGetAppVersion,1,GameConfig.NetworkCfg.ConnectRetryIntervalms);
    }

    /// <summary>
    /// Without network, an alert is shown whose OK reveals the retry panel; with network, the
    /// status text appears and the HTTP request is sent.
    /// </summary>
    private void CheckNetwork()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ShowAlert(DbcManager.GetUIText(garravex.UITextTitle.alert_cannot_connect_network), OnAlertOkClick);
        }
        else
        {
            mController.TitleUI.UpdateCheckText.gameObject.SetActive(true);
            GetAppVersion();
        }
    }

    /// <summary>
    /// 弹出错误提示对话框
    /// </summary>
    /// <param name="content">提示框文本内容</param>
    /// <param name="call">点击确认后的回调函数</param>
    private void ShowAlert(string content, Callback call)
    {
        // The panel button is hidden while the alert is open, so taps cannot restart the check
        // until OK is pressed.
        mController.TitleUI.UpdateCheckText.gameObject.SetActive(false);
        mController.TitleUI.PanelBtn.gameObject.SetActive(false);
        GameUI.Open(garravex.PanelId.alert, content, call);
    }

    /// <summary>
    /// 获取检查app升级地址
    /// </summary>
    /// <returns>app升级地址</returns>
    private string GetCheckAppUpgradeUrl()
    {
        // app版本信息
        string versionInfo = JsonConvert.SerializeObject(new AppVersionInfo()
        {
            platform = Utility.GetPlatformName(),
            app_version = Application.version,
            bundle_id = Application.bundleIdentifier,
        });

        string url = GameConfig.GetUrl(GameConfig.PHPCfg.UrlCheckAppUpgrade);
        Debugger.Log("TitleProcedureCheckAppUpgrade::GetCheckAppUpgradeUrl, url=" + url);

        // The result looks like url?version_info=<hex of the JSON>&time=<UTC now>. Hex digits need
        // no escaping in a query, and the time value makes each request URL distinct.
        return string.Format("{0}?version_info={1}&time={2}", url, Utility.Bin2Hex(versionInfo), Utility.GetUtcNow());
    }

    /// <summary>
    /// 获取app版本
    /// </summary>
    /// <param name="www">WWW请求回调结果</param>
    private void OnGetAppVersion(WWW www)
    {
        // A transport error shows the timeout alert and uses the retryable panel path.
        if (!string.IsNullOrEmpty(www.error))
        {
            ShowAlert(DbcManager.GetUIText(garravex.UITextTitle.alert_connect_network_timeout), OnAlertOkClick);
            Debugger.LogErrorFormat("从服务器获取应用程序版本信息失败，error = {0}, url = {1}", www.error, www.url);
            return;
        }

        string content = www.text;
        AppUpgradeInfo upgradeInfo;
        // A body that cannot be parsed as AppUpgradeInfo leads to a title-scene reload when OK is
        // pressed.
        if (!Utility.TryFromJson(content, out upgradeInfo))
        {
            ShowAlert(DbcManager.GetUIText(garravex.UITextTitle.alert_read_app_version_failed), OnReenterGameClick);
            Debugger.LogError("app_upgrade_info解析失败，upgradeInfo为null：" + content);
            return;
        }

        Debugger.Log("app更新校验错误码：" + upgradeInfo.error_code);
        Debugger.Print(Color.cyan, "app更新校验错误码：" + upgradeInfo.error_code);
        switch (upgradeInfo.error_code)
        {
            case AppUpgradeInfo.ErrorCode.no_upgrade:
                mController.SwitchProcedure(new TitleProcedureCopyDbc(mController));
                break;
            case AppUpgradeInfo.ErrorCode.need_upgrade:
                // Only the upgrade panel opens and this procedure does not advance; the panel
                // receives false and the download URL from the reply.
                GameUI.Open(garravex.PanelId.app_upgrade_confirm, false, upgradeInfo.url_app_upgrade);
                break;
            // The server does not match this app version yet, so an alert is shown and the player
            // retries through the panel.
            case AppUpgradeInfo.ErrorCode.wait_server_upgrade:
                ShowAlert(DbcManager.GetUIText(garravex.UITextTitle.alert_app_version_mismatch), OnAlertOkClick);
                break;
            // The read-failure codes, the missing-bundle code and any unknown value all land here
            // and reload the title scene when OK is pressed.
            default:
                ShowAlert(DbcManager.GetUIText(garravex.UITextTitle.alert_read_app_version_failed), OnReenterGameClick);
                Debugger.LogError("app_upgrade_info解析失败，错误码：" + upgradeInfo.error_code);
                break;
        }
    }

    /// <summary>
    /// 网络连接超时后，点击重新进入游戏时回调
    /// </summary>
    private void OnReenterGameClick()
    {
        // Reloads the title scene instead of retrying the request in place.
        SceneLoader.Load(SceneType.title, SceneType.nil);
    }

    /// <summary>
    /// 检查app更新提示对话框按钮确认按钮点击时回调
    /// </summary>
    private void OnAlertOkClick()
    {
        // Reveals the full-screen panel button; tapping it runs OnPanelClick, which hides the
        // button again and runs CheckNetwork once more.
        mController.TitleUI.PanelBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// 点击面板时
    /// </summary>
    private void OnPanelClick()
    {
        mController.TitleUI.PanelBtn.gameObject.SetActive(false);
        CheckNetwork();
    }
}
