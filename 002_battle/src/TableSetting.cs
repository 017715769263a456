/*
 * Settings panel that shows audio, server, language and account controls and drives account
 * binding. The volume sliders save both volumes to GamePrefs and apply the changed one to
 * SeManager or BgmManager. A bind button starts an SDK login through SdkLoginProvider.
 * OnSdkLoginCall builds the request with BuildBindInfo and keeps the login type, bind URL and
 * request in fields. CheckNetwork sends it through BindAccountProvider, whose result reaches
 * OnGetBindAccountCall and then BindAccountResponse. The fields outlive the call, so dismissing an
 * error alert resends the same request.
 */
using UnityEngine;
using UnityEngine.UI;

public class TableSetting : PanelTable
{
    public Text EffectVolumeText;
    public Text BgmVolumeText;
    public Slider EffectVolumeSlider;
    public Slider BgmVolumeSlider;

    [Space]
    public Text CurrentServerText;
    public Text CurrentLanguageText;
    public Text CurrentServer;
    public Text CurrentLanguage;
    public Button SelectServerBtn;
    public Text SelectServerBtnName;
    public Button SelectLanguageBtn;
    public Text SelectLanguageBtnName;

    [Space]
    public Button BindFBBtn;
    public Text BindFBBtnName;
    public Button BindWXBtn;
    public Text BindWXBtnName;
    public Button BindQQBtn;
    public Text BindQQBtnName;
    [Space]
    public Text AlreadyLoginedText;
    public Button QuitLoginBtn;
    public Text QuitLoginBtnName;

    [Space]
    public Button GameResetBtn;
    public Text GameResetBtnName;

    private SdkLoginProvider mSdkLoginProvider;
    private BindAccountProvider mBindAccountProvider;
    /// <summary>
    /// OnSdkLoginCall writes the login type, bind URL and request below together, and every
    /// CheckNetwork retry reuses them.
    /// </summary>
    private LoginType mLoginType;
    private string mUrlBindAccount;
    private BindAccountProvider.AccountBindInfo mAccountBindInfo;
    
    protected override void OnStart()
    {
        EffectVolumeText.text = DbcManager.GetUIText(garravex.UIText.text_audio_effect);
        BgmVolumeText.text = DbcManager.GetUIText(garravex.UIText.text_background_music);
        CurrentServerText.text = DbcManager.GetUIText(garravex.UIText.text_current_server);
        CurrentLanguageText.text = DbcManager.GetUIText(garravex.UIText.text_current_language);
        SelectServerBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_select_server);
        SelectLanguageBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_set_language);
        BindFBBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_bind_fb);
        BindWXBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_bind_wx);
        BindQQBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_bind_qq);
        QuitLoginBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_quit_login);
        GameResetBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_initialize_account);

        SelectServerBtn.onClick.AddListener(OnSelectServerClick);
        SelectLanguageBtn.onClick.AddListener(OnSelectLanguageClick);
        BindFBBtn.onClick.AddListener(OnBindFBClick);
        BindQQBtn.onClick.AddListener(OnBindQQClick);
        BindWXBtn.onClick.AddListener(OnBindWXClick);
        QuitLoginBtn.onClick.AddListener(OnQuitLoginClick);
        GameResetBtn.onClick.AddListener(OnInitializeClick);

        var seSetting = GamePrefs.GetSeSetting();
        EffectVolumeSlider.value = seSetting.EffectVolume;
        BgmVolumeSlider.value = seSetting.BgmVolume;
        EffectVolumeSlider.onValueChanged.AddListener(OnEffectVolumeChange);
        BgmVolumeSlider.onValueChanged.AddListener(OnBgmVolumeChange);

        // Submit versions hide the server picker and always display the us server name. Other
        // builds show the picker and the current server.
        bool submitVersion = GameConfig.IsSubmitVersion();
        if (submitVersion)
        {
            SelectServerBtn.transform.parent.gameObject.SetActive(false);
            CurrentServer.text = common.Logic.GetServerName(ServerId.us);
        }
        else
        {
            SelectServerBtn.transform.parent.gameObject.SetActive(true);
            var currentServerId = common.Logic.GetCurrentServerId();
            CurrentServer.text = common.Logic.GetServerName(currentServerId);
        }

        Language language = GamePrefs.GetLanguage();
        CurrentLanguage.text = DbcManager.GetLangOption(language);

        mSdkLoginProvider = new SdkLoginProvider();
        // Both providers are created here and reused by every bind attempt made from this panel.
        mBindAccountProvider = new BindAccountProvider(this);

        LoginRefresh();
    }

    private void LoginRefresh()
    {
        // Every account control is hidden first, so each call starts from the same state. This
        // includes the call made after a login that was already bound.
        BindFBBtn.gameObject.SetActive(false);
        BindQQBtn.gameObject.SetActive(false);
        BindWXBtn.gameObject.SetActive(false);
        QuitLoginBtn.gameObject.SetActive(false);
        AlreadyLoginedText.gameObject.SetActive(false);

        // Off mobile, or when account-password login is configured, only the quit button is shown
        // and the saved login type is not consulted.
        if (!Application.isMobilePlatform || GameConfig.LocalCfg.UseAccountPassword)
        {
            QuitLoginBtn.gameObject.SetActive(true);
            return;
        }

        var accountSetting = GamePrefs.GetAccountSetting();
        // A saved fb, qq or wx login shows the matching logged-in text and the quit button. Any
        // other saved type offers binding instead.
        switch (accountSetting.LoginType)
        {
            case LoginType.fb:
                QuitLoginBtn.gameObject.SetActive(true);
                AlreadyLoginedText.gameObject.SetActive(true);
                AlreadyLoginedText.text = DbcManager.GetUIText(garravex.UIText.text_fb_logined_already);
                break;
            case LoginType.qq:
                QuitLoginBtn.gameObject.SetActive(true);
                AlreadyLoginedText.gameObject.SetActive(true);
                AlreadyLoginedText.text = DbcManager.GetUIText(garravex.UIText.text_qq_logined_already);
                break;
            case LoginType.wx:
                QuitLoginBtn.gameObject.SetActive(true);
                AlreadyLoginedText.gameObject.SetActive(true);
                AlreadyLoginedText.text = DbcManager.GetUIText(garravex.UIText.text_wx_logined_already);
                break;
            default:
                BindFBBtn.gameObject.SetActive(true);
                // qq and wx binding are offered only off Android and outside submit versions. fb
                // binding is offered whenever this default branch is reached.
                if (Application.platform != RuntimePlatform.Android
                    && GameConfig.IsSubmitVersion() == false)
                {
                    BindQQBtn.gameObject.SetActive(true);
                    BindWXBtn.gameObject.SetActive(true);
                }
                break;
        }
    }

    private void CheckNetwork()
    {
        // Without network, an alert is shown whose OK handler calls CheckNetwork again, so the
        // user can retry until the network is back.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            //没有网络
            ShowAlert(DbcManager.GetUIText(garravex.UITextTitle.alert_cannot_connect_network), OnAlertOkClick);
            return;
        }

        // The indicator started here is ended in OnGetBindAccountCall when the provider reports
        // back.
        ActivityIndicator.Begin();
        string urlGetAuthKey = GameConfig.GetUrl(GameConfig.PHPCfg.UrlGetAuthKey);
        // The stored bind URL, login type and request are passed along, so a retry sends exactly
        // what the last successful SDK login produced.
        mBindAccountProvider.Start(urlGetAuthKey
            , mUrlBindAccount
            , GameConfig.NetworkCfg.ConnectRetryIntervalms
            , mLoginType
            , mAccountBindInfo
            , OnGetBindAccountCall);
    }

    private void ShowAlert(string content, Callback call)
    {
        GameUI.Open(garravex.PanelId.alert, content, call);
    }

    private BindAccountProvider.AccountBindInfo BuildBindInfo(LoginType loginType, SdkLoginInfo loginInfo, out string urlBindAccount)
    {
        // The UDID lookup uses an access group of team id and bundle identifier joined by a dot;
        // team T and bundle B give "T.B".
        string udidAccessGroup = string.Format("{0}.{1}", GameConfig.LocalCfg.DeveloperTeamId, Application.bundleIdentifier);
        Debugger.Log("udidAccessGroup：" + udidAccessGroup);
        string udid = DeviceManager.GetUDID(udidAccessGroup);

        switch (loginType)
        {
            // fb and qq requests carry the SDK open_id and access_token, while wx carries only the
            // code. Each type picks its own bind URL.
            case LoginType.fb:
                {
                    urlBindAccount = GameConfig.GetUrl(GameConfig.PHPCfg.UrlBindFB);
                    var bindInfo = new BindAccountProvider.AccountBindInfo
                    {
                        udid = udid,
                        account = loginInfo.open_id,
                        access_token = loginInfo.access_token,
                    };
                    return bindInfo;
                }
            case LoginType.qq:
                {
                    urlBindAccount = GameConfig.GetUrl(GameConfig.PHPCfg.UrlBindQQ);
                    var bindInfo = new BindAccountProvider.AccountBindInfo
                    {
                        udid = udid,
                        account = loginInfo.open_id,
                        access_token = loginInfo.access_token,
                    };
                    return bindInfo;
                }
            case LoginType.wx:
                {
                    urlBindAccount = GameConfig.GetUrl(GameConfig.PHPCfg.UrlBindWX);
                    var bindInfo = new BindAccountProvider.AccountBindInfo
                    {
                        udid = udid,
                        code = loginInfo.code,
                    };
                    return bindInfo;
                }
            // An unhandled type sets no URL and reports wrong_login_type through
            // OnGetBindAccountCall, so the failure alert appears. It returns null, so
            // OnSdkLoginCall stops before storing anything.
            default:
                urlBindAccount = null;
                OnGetBindAccountCall(AuthLoginErrorCode.wrong_login_type, null);
                Debugger.LogError("BindAccount::BuildBindInfo，遗漏处理。LoginType." + loginType);
                return null;
        }
    }

    private void BindAccountResponse(BindAccountProvider.Response response)
    {
        switch (response.error_code)
        {
            // A fresh bind saves the account and reloads the title scene.
            case BindAccountProvider.Response.ErrorCode.ok:
                GamePrefs.SaveAccountSetting(mLoginType, response.account, null, response.access_token);
                SceneLoader.Load(SceneType.title, SceneType.nil);
                break;

            // When this login is already bound, the account is saved and only the buttons are
            // refreshed, with no scene reload.
            case BindAccountProvider.Response.ErrorCode.has_bound_this_already:
                GamePrefs.SaveAccountSetting(mLoginType, response.account, null, response.access_token);
                LoginRefresh();
                break;

            // The two has_bound_another_already codes open different confirm panels. The has_exsit
            // one also passes the returned user name and level.
            case BindAccountProvider.Response.ErrorCode.has_bound_another_already_n_this_has_exsit:
                GameUI.Open(garravex.PanelId.login_another_account_confirm
                    , mLoginType
                    , response.account
                    , response.access_token
                    , response.user_name
                    , response.user_level);
                break;

            case BindAccountProvider.Response.ErrorCode.has_bound_another_already_n_this_not_exsit:
                GameUI.Open(garravex.PanelId.login_new_account_confirm, mLoginType, response.account, response.access_token);
                break;

            case BindAccountProvider.Response.ErrorCode.wx_invalid_code:
                GameUI.Open(garravex.PanelId.reenter, DbcManager.GetUIText(garravex.UIText.alert_sdk_invalid_wx_code));
                break;

            // Any other code shows the failure alert, whose OK resends the same request.
            default:
                ShowAlert(DbcManager.GetUIText(garravex.UIText.alert_auth_login_failed), OnAlertOkClick);
                Debugger.LogErrorFormat("绑定账号失败，类型：{0}，错误码：{1}", mLoginType, response.error_code);
                break;
        }
    }

    private void OnSdkLoginCall(LoginType loginType, SdkLoginInfo loginInfo)
    {
        // Binding continues only when the SDK reports no error text and an ok code; otherwise
        // nothing further happens.
        if (string.IsNullOrEmpty(loginInfo.error) && loginInfo.error_code == SdkLoginErrorCode.ok)
        {
            string urlBindAccount;
            BindAccountProvider.AccountBindInfo accountBindInfo = BuildBindInfo(loginType, loginInfo, out urlBindAccount);
            // The fields are overwritten only after BuildBindInfo returns a request, so a failed
            // build leaves the previous request in place for retries.
            if (accountBindInfo != null)
            {
                mLoginType = loginType;
                mUrlBindAccount = urlBindAccount;
                mAccountBindInfo = accountBindInfo;
                CheckNetwork();
            }
        }
    }

    private void OnGetBindAccountCall(AuthLoginErrorCode errorCode, BindAccountProvider.Response response)
    {
        // The indicator is ended before any branch, so it is cleared on success and failure alike.
        ActivityIndicator.End();

        switch (errorCode)
        {
            case AuthLoginErrorCode.ok:
                BindAccountResponse(response);
                break;

            // A www_error shows the timeout alert, and its OK also calls CheckNetwork and resends.
            case AuthLoginErrorCode.www_error:
                ShowAlert(DbcManager.GetUIText(garravex.UITextTitle.alert_connect_network_timeout), OnAlertOkClick);
                break;

            default:
                ShowAlert(DbcManager.GetUIText(garravex.UIText.alert_auth_login_failed), OnAlertOkClick);
                Debugger.LogError("OnGetBindAccountCall登录认证失败，错误码：" + errorCode);
                break;
        }
    }

    private void OnEffectVolumeChange(float val)
    {
        // The other volume is read back from GamePrefs so saving this one keeps it unchanged.
        // Moving effects to 0.3 with saved music at 0.8 saves (0.3, 0.8).
        var seSetting = GamePrefs.GetSeSetting();
        GamePrefs.SaveSeSetting(val, seSetting.BgmVolume);
        SeManager.Volume = val;
    }

    private void OnBgmVolumeChange(float val)
    {
        // Mirrors the effect handler: the saved effect volume is kept and only the music volume
        // changes.
        var seSetting = GamePrefs.GetSeSetting();
        GamePrefs.SaveSeSetting(seSetting.EffectVolume, val);
        BgmManager.Volume = val;
    }

    private void OnSelectServerClick()
    {
        GameUI.Open(garravex.PanelId.select_server);
    }

    private void OnSelectLanguageClick()
    {
        GameUI.Open(garravex.PanelId.select_language);
    }

    /// <summary>
    /// Each bind button starts an SDK login for its own type, and the result arrives in
    /// OnSdkLoginCall.
    /// </summary>
    private void OnBindFBClick()
    {
        mSdkLoginProvider.Start(LoginType.fb, OnSdkLoginCall);
    }

    private void OnBindQQClick()
    {
        mSdkLoginProvider.Start(LoginType.qq, OnSdkLoginCall);
    }

    private void OnBindWXClick()
    {
        mSdkLoginProvider.Start(LoginType.wx, OnSdkLoginCall);
    }

    private void OnQuitLoginClick()
    {
        var accountSetting = GamePrefs.GetAccountSetting();
        // SDK logout is requested only for the three SDK login types.
        if (accountSetting.LoginType == LoginType.fb
            || accountSetting.LoginType == LoginType.qq
            || accountSetting.LoginType == LoginType.wx)
        {
            SdkManager.Logout(accountSetting.LoginType);
        }
        // With account-password login the saved account is kept; otherwise it is cleared to nil.
        // Both paths return to the title scene.
        if (GameConfig.LocalCfg.UseAccountPassword == false)
        {
            GamePrefs.SaveAccountSetting(LoginType.nil, null, null, null);
        }
        SceneLoader.Load(SceneType.title, SceneType.nil);
    }

    private void OnInitializeClick()
    {
        // While server time is before AccountResetExpiredUtc, a countdown to that time is shown
        // instead of the reset panel.
        if (Data.PlayerDataMgr.ServerUtc < Data.PlayerDataMgr.User.AccountResetExpiredUtc)
        {
            GameUI.Open(garravex.PanelId.countdown
                , Data.PlayerDataMgr.User.AccountResetExpiredUtc
                , DbcManager.GetUIText(garravex.UIText.alert_game_resetted_already));
        }
        else
        {
            GameUI.Open(garravex.PanelId.game_reset);
        }
    }

    /// <summary>
    /// Every alert opened through ShowAlert in this panel uses this handler, so its OK starts
    /// another bind attempt with the stored request.
    /// </summary>
    private void OnAlertOkClick()
    {
        CheckNetwork();
    }
}
