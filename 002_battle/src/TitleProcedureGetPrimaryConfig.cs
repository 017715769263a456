/*
 * Fetches the primary config, which maps channel names to remote config URLs and tells whether
 * this build is the submit version. A mapping saved for the current app version is reused without
 * a request. Otherwise CheckNetwork starts a WWW request, and OnUpdate polls it each frame for an
 * error, a timeout or completion. A failed request moves on through a queue of fixed URLs until
 * the queue runs out or the device is offline; then an alert appears. A parsed reply is saved to
 * GamePrefs and handed to TitleProcedureGetRemoteConfig with the submit flag.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using garravex;

public class TitleProcedureGetPrimaryConfig : TitleProcedure
{
    /// <summary>
    /// Environment.TickCount when mWWW was created; OnUpdate checks the elapsed ticks against
    /// GameConfig.NetworkCfg.WWWTimeoutms.
    /// </summary>
    private int mStartTicks;

    /// <summary>
    /// URLs still to try, taken from the front and refilled by BuildPrimaryConfigUrls.
    /// </summary>
    private List<string> mPrimaryConfigUrls = new List<string>();
    /// <summary>
    /// URL of the latest request. GetPrimaryConfig reuses it when set, so a retry from the panel
    /// button repeats the same URL instead of advancing.
    /// </summary>
    private string mCurPrimaryCfgUrl;
    private WWW mWWW;
    /// <summary>
    /// Number of times the fixed URL list is repeated in the queue.
    /// </summary>
    private int mWWWTimes = 3;

    public TitleProcedureGetPrimaryConfig(TitleController controller)
        : base(controller)
    {

    }

    protected override void OnStart()
    {
        if (!GameConfig.LocalCfg.GetPrimaryConfig)
        {
            mController.SwitchProcedure(new TitleProcedureGetRemoteConfig(mController, false, null));
            return;
        }

        GameSave.RemoteConfigUrlSetting setting = GamePrefs.GetRemoteConfigUrlSetting();

        // The saved mapping is reused only when it was stored for this exact Application.version
        // and holds at least one entry; a new app version forces a fetch.
        bool needGetPrimaryConfig = setting == null || string.IsNullOrEmpty(setting.AppVersion) || setting.AppVersion != Application.version || setting.ChannelName2RemoteConfigUrl == null || setting.ChannelName2RemoteConfigUrl.Count == 0;
        Debug.Log("是否需要获取最初配置:" + needGetPrimaryConfig);
        if (!needGetPrimaryConfig)
        {
            Debugger.Log("非提审版，GameConfig.IsSubmitVersion():" + GameConfig.IsSubmitVersion());
            //说明不需要获取最初配置，直接取本地保存的
            mController.SwitchProcedure(new TitleProcedureGetRemoteConfig(mController, false, setting.ChannelName2RemoteConfigUrl));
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
        // No request in flight, for example while an alert is showing.
        if (mWWW == null)
        {
            return;
        }

        // A timeout and an error are handled alike: the request is dropped and the next URL is
        // tried, unless the device is offline or the queue is empty.
        if (Utility.IsTimeUp(Environment.TickCount, mStartTicks, GameConfig.NetworkCfg.WWWTimeoutms) || !string.IsNullOrEmpty(mWWW.error))
        {
            if (!string.IsNullOrEmpty(mWWW.error))
            {
                Debugger.LogErrorFormat("从服务器获取最初配置信息失败，error = {0}, url = {1}", mWWW.error, mWWW.url);
            }

            mWWW.Dispose();
            mWWW = null;
            if (Application.internetReachability == NetworkReachability.NotReachable || mPrimaryConfigUrls.Count == 0)
            {
                ShowAlert(DbcManager.GetUIText(UITextTitle.alert_cannot_connect_network), OnAlertOkClick);
            }
            else
            {
                GetNextPrimaryConfig();
            }
            return;
        }

        // The text is read before Dispose releases the request.
        if (mWWW.isDone)
        {
            string result = mWWW.text;
            mWWW.Dispose();
            mWWW = null;
            OnGetPrimaryConfig(result);
        }
    }

    private void BuildPrimaryConfigUrls()
    {
        // With UrlGetPrimaryConfigs [A, B] and mWWWTimes 3, the queue becomes A, B, A, B, A, B.
        // The fixed list must not be empty, or taking item 0 from the queue throws.
        for (int i = 0; i < mWWWTimes; i++)
        {
            mPrimaryConfigUrls.AddRange(GameConfig.FixedCfg.UrlGetPrimaryConfigs);
        }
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
            GetPrimaryConfig();
        }
    }

    private void GetPrimaryConfig()
    {
        if (string.IsNullOrEmpty(mCurPrimaryCfgUrl))
        {
            if (mPrimaryConfigUrls.Count == 0)
            {
                BuildPrimaryConfigUrls();
            }
            mCurPrimaryCfgUrl = mPrimaryConfigUrls[0];
            mPrimaryConfigUrls.RemoveAt(0);
        }

        string url = GetPrimaryConfigUrl(mCurPrimaryCfgUrl);
        mWWW = new WWW(url);
        mStartTicks = Environment.TickCount;
    }

    private void GetNextPrimaryConfig()
    {
        if (mPrimaryConfigUrls.Count == 0)
        {
            BuildPrimaryConfigUrls();
        }
        mCurPrimaryCfgUrl = mPrimaryConfigUrls[0];
        mPrimaryConfigUrls.RemoveAt(0);
        string url = GetPrimaryConfigUrl(mCurPrimaryCfgUrl);
        mWWW = new WWW(url);
        mStartTicks = Environment.TickCount;
    }

    private void ShowAlert(string content, Callback call)
    {
        mController.TitleUI.UpdateCheckText.gameObject.SetActive(false);
        mController.TitleUI.PanelBtn.gameObject.SetActive(false);
        GameUI.Open(PanelId.alert, content, call);
    }

    private string GetPrimaryConfigUrl(string url)
    {
        Debugger.Log("TitleProcedureGetSubmitVersion::GetPrimaryConfigUrl, url=" + url);
        return string.Format("{0}?time={1}", url, Utility.GetUtcNow());
    }

    private void OnGetPrimaryConfig(string content)
    {
        primary_config primaryConfig;
        if (!Utility.TryFromJson(content, out primaryConfig))
        {
            ShowAlert(DbcManager.GetUIText(UITextTitle.alert_read_remote_config_failed), OnReenterGameClick);
            Debugger.LogError("解析最初配置信息失败，content=" + content);
            return;
        }

        // A build whose version equals submit_version is the submit version. Its mapping is passed
        // on but not kept for reuse, and TitleProcedureGetRemoteConfig then looks up the "submit"
        // entry.
        bool isSubmitVersion = primaryConfig.submit_version == Application.version;
        Debugger.Log("是否是提审版：" + isSubmitVersion);
        if (isSubmitVersion)
        {
            GamePrefs.SaveRemoteConfigUrlSetting(null, null);
        }
        else
        {
            // The mapping is copied and saved with the current app version, which OnStart compares
            // on later launches.
            Dictionary<string, string> list = new Dictionary<string, string>(primaryConfig.remote_config_url);
            GamePrefs.SaveRemoteConfigUrlSetting(Application.version, list);
        }

        mController.SwitchProcedure(new TitleProcedureGetRemoteConfig(mController, isSubmitVersion, primaryConfig.remote_config_url));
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
