/*
 * Downloads the remote config for the player's channel, stores it through
 * GameConfig.SetRemoteConfig, then moves on to TitleProcedureCheckAppUpgrade. The URL comes from
 * the channel-to-URL mapping handed over by TitleProcedureGetPrimaryConfig. When the primary
 * config step is disabled or no URL can be built, the procedure skips straight ahead. A network
 * error shows an alert whose OK reveals the panel button for a retry; an unreadable reply leads to
 * reloading the title scene.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using garravex;
using Debug = UnityEngine.Debugger;

public class TitleProcedureGetRemoteConfig : TitleProcedure
{
    private bool mIsSubmitVersion;
    /// <summary>
    /// May be null when the primary config step was skipped; GetRemoteConfigUrl then returns null
    /// and OnStart skips the request.
    /// </summary>
    private readonly Dictionary<string, string> mChannelName2RemoteConfigUrl;

    public TitleProcedureGetRemoteConfig(TitleController controller, bool isSubmitVersion, Dictionary<string, string> channelName2RemoteConfigUrl) : base(controller)
    {
        mIsSubmitVersion = isSubmitVersion;
        mChannelName2RemoteConfigUrl = channelName2RemoteConfigUrl;
    }

    protected override void OnStart()
    {
        // GetRemoteConfigUrl is called here only to test for a usable URL; GetRemoteConfig builds
        // it again with a fresh time value.
        if (!GameConfig.LocalCfg.GetPrimaryConfig || string.IsNullOrEmpty(GetRemoteConfigUrl()))
        {
            //说明获取最初配置那一步没有执行，直接进入下一步
            mController.SwitchProcedure(new TitleProcedureCheckAppUpgrade(mController));
            return;
        }

        mController.TitleUI.UpdateCheckText.gameObject.SetActive(false);
        mController.TitleUI.PanelBtn.gameObject.SetActive(false);
        mController.TitleUI.UpdateCheckText.text = DbcManager.GetUIText(UITextTitle.text_getting_config_from_server);
        mController.TitleUI.PanelBtn.onClick.RemoveAllListeners();
        mController.TitleUI.PanelBtn.onClick.AddListener(OnPanelClick);

        CheckNetwork();
    }

    protected override void OnEnd()
    {

    }

    protected override void OnUpdate()
    {

    }

    private void CheckNetwork()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ShowAlert(DbcManager.GetUIText(UITextTitle.alert_cannot_connect_network), OnAlertOkClick);
        }
        else
        {
            mController.TitleUI.UpdateCheckText.gameObject.SetActive(true);
            GetRemoteConfig();
        }
    }

    private void GetRemoteConfig()
    {
        Debug.Log("开始获取远程配置，TickCount：" + Environment.TickCount);

        string url = GetRemoteConfigUrl();
        Debug.Log("TitleProcedureGetRemoteConfig::GetRemoteConfig, url:" + url);
        WWWUtility.HttpGet(mController, url, OnGetRemoteConfig, 1, GameConfig.NetworkCfg.ConnectRetryIntervalms);
    }

    private void ShowAlert(string content, Callback call)
    {
        mController.TitleUI.UpdateCheckText.gameObject.SetActive(false);
        mController.TitleUI.PanelBtn.gameObject.SetActive(false);
        GameUI.Open(PanelId.alert, content, call);
    }

    /// <summary>
    /// Returns null when the mapping is null, or when the chosen channel has no entry or an empty
    /// one. Otherwise it adds a time query; a submit build, for example, looks up "submit" and gets
    /// &lt;url&gt;?time=&lt;utc now&gt;.
    /// </summary>
    private string GetRemoteConfigUrl()
    {
        if (mChannelName2RemoteConfigUrl == null)
        {
            Debug.LogError("TitleProcedureGetRemoteConfig::GetRemoteConfigUrl, mChannelName2RemoteConfigUrl:null");
            return null;
        }

        //提审版写死一个名字叫submit的项
        String channelName = mIsSubmitVersion ? "submit" : GetChannelName();
        Debug.Log("TitleProcedureGetRemoteConfig::GetRemoteConfigUrl, channelName:" + channelName);
        // Falls back to the "default" entry when no channel name was chosen.
        if (string.IsNullOrEmpty(channelName))
        {
            channelName = "default";
            Debug.LogError("TitleProcedureGetRemoteConfig::GetRemoteConfigUrl, 未找到相关的服务器地区名称");
        }
        string url;
        mChannelName2RemoteConfigUrl.TryGetValue(channelName, out url);
        if (string.IsNullOrEmpty(url))
        {
            Debug.LogError("TitleProcedureGetRemoteConfig::GetRemoteConfigUrl, url:null");
            return null;
        }
        Debug.Log("TitleProcedureGetRemoteConfig::GetRemoteConfigUrl, url:" + url);
        return string.Format("{0}?time={1}", url, Utility.GetUtcNow());
    }

    private string GetChannelName()
    {
        // Server cn maps to "cn"; nil, us and every other server id map to "us".
        switch (common.Logic.GetCurrentServerId())
        {
            case ServerId.nil:
            case ServerId.us:
                return "us";

            case ServerId.cn:
                return "cn";

            default:
                return "us";
        }
    }

    private void OnGetRemoteConfig(WWW www)
    {
        if (www.error != null)
        {
            ShowAlert(DbcManager.GetUIText(UITextTitle.alert_connect_network_timeout), OnAlertOkClick);
            Debug.LogErrorFormat("从服务器获取远程配置信息失败，error = {0}, url = {1}", www.error, www.url);
            return;
        }

        string json = www.text;
        remote_config configValue;
        if (!Utility.TryFromJson(json, out configValue))
        {
            ShowAlert(DbcManager.GetUIText(UITextTitle.alert_read_remote_config_failed), OnReenterGameClick);
            Debug.LogError("remote_config解析失败，remoteConfig为null：" + json);
            return;
        }

        // The config is stored before the switch is requested, so it is in place when
        // TitleProcedureCheckAppUpgrade starts.
        GameConfig.SetRemoteConfig(configValue);
        mController.SwitchProcedure(new TitleProcedureCheckAppUpgrade(mController));
    }

    private void OnReenterGameClick()
    {
        SceneLoader.Load(SceneType.title, SceneType.nil);
    }

    private void OnAlertOkClick()
    {
        mController.TitleUI.PanelBtn.gameObject.SetActive(true);
    }

    private void OnPanelClick()
    {
        mController.TitleUI.PanelBtn.gameObject.SetActive(false);
        CheckNetwork();
    }
}
