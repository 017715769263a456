/*
 * Authenticates the chosen login with the game server and, on success, stores the returned session
 * in Data.PlayerDataMgr before completing the task. OnStart hides the status text and panel
 * button. BuildSdkAuthInfo then builds the request URL and payload from mLoginInfo, and
 * CheckNetwork hands both to an AuthLoginProvider that reports back through OnGetAuthLoginCall and
 * AuthLoginResponse. Failures show an alert whose OK brings back the panel button, and tapping
 * that button resends the same payload. When the server asks for a new SDK login, SdkLoginAgain
 * starts one, and OnSdkLoginCall replaces mLoginInfo and repeats the build-and-check steps.
 */
using UnityEngine;

public class LoginTaskAuthSdk : LoginTask
{
    /// <summary>
    /// Login choice passed in by the caller; OnSdkLoginCall replaces it after a repeated SDK login,
    /// so the next BuildSdkAuthInfo reads the new SDK result.
    /// </summary>
    private LoginInfo mLoginInfo;
    /// <summary>
    /// Set together with mAuthInfo by BuildSdkAuthInfo and reused unchanged by every CheckNetwork
    /// retry until they are rebuilt.
    /// </summary>
    private string mUrlAuthLogin;
    private AuthLoginProvider.LoginAuthInfo mAuthInfo;
    private AuthLoginProvider mAuthLoginProvider;
    /// <summary>
    /// Created only when the server asks for a repeated SDK login; each SdkLoginAgain call replaces
    /// it.
    /// </summary>
    private SdkLoginProvider mSdkLoginProvider;

    public LoginTaskAuthSdk(TitleController controller, LoginInfo loginInfo,Callback<object> onCompleted) : base(controller, onCompleted)
    {
        mLoginInfo = loginInfo;
    }

    protected override void OnStart()
    {
        mController.TitleUI.UpdateCheckText.gameObject.SetActive(false);
        mController.TitleUI.PanelBtn.gameObject.SetActive(false);
        mController.TitleUI.UpdateCheckText.text = DbcManager.GetUIText(garravex.UIText.text_authing_login);
        // Clearing first means the shared panel button triggers only OnPanelClick, once per tap,
        // whatever was attached to it before.
        mController.TitleUI.PanelBtn.onClick.RemoveAllListeners();
        mController.TitleUI.PanelBtn.onClick.AddListener(OnPanelClick);

        mAuthLoginProvider = new AuthLoginProvider(mController);
        // Must run before CheckNetwork, which passes mUrlAuthLogin and mAuthInfo to the provider
        // created just above.
        BuildSdkAuthInfo();
        CheckNetwork();
    }

    protected override void OnUpdate()
    {

    }
    /// <summary>
    /// 制定SDK认证信息，以及验证的url
    /// </summary>
    void BuildSdkAuthInfo()
    {
        // Each case sets both mUrlAuthLogin and mAuthInfo. For a fresh SDK login, fb and qq send
        // open_id and access_token, while wx sends only the SDK code. Otherwise the saved Account
        // and AccessToken are sent with sdk_silence_login set, reusing stored credentials instead
        // of a new SDK result.
        switch (mLoginInfo.LoginType)
        {
            case LoginType.guest:
            case LoginType.develop:
                mUrlAuthLogin = GameConfig.GetUrl(GameConfig.PHPCfg.UrlAuthAccount);
                // Only the account is sent; for guest logins it is the device UDID chosen in
                // LoginTaskLoginSdk.
                mAuthInfo = new AuthLoginProvider.LoginAuthInfo { account = mLoginInfo.Account };
                break;
            case LoginType.fb:
                mUrlAuthLogin = GameConfig.GetUrl(GameConfig.PHPCfg.UrlAuthFB);
                if (mLoginInfo.IsSdkLogin)
                {
                    mAuthInfo = new AuthLoginProvider.LoginAuthInfo {
                        account = mLoginInfo.SdkLoginInfo.open_id,
                        access_token = mLoginInfo.SdkLoginInfo.access_token
                    };
                }
                else
                {
                    //静默登陆
                    mAuthInfo = new AuthLoginProvider.LoginAuthInfo
                    {
                        sdk_silence_login =true,
                        account = mLoginInfo.Account,
                        access_token = mLoginInfo.AccessToken
                    };
                }
                break;
			case LoginType.qq:
				mUrlAuthLogin = GameConfig.GetUrl(GameConfig.PHPCfg.UrlAuthQQ);
					if (mLoginInfo.IsSdkLogin){
						mAuthInfo = new AuthLoginProvider.LoginAuthInfo {
							account = mLoginInfo.SdkLoginInfo.open_id,
							access_token = mLoginInfo.SdkLoginInfo.access_token
						};
					}else{ 
						//静默登陆
						mAuthInfo = new AuthLoginProvider.LoginAuthInfo
						{
							sdk_silence_login =true,
							account = mLoginInfo.Account,
							access_token = mLoginInfo.AccessToken
						};
					}
				break;
			case LoginType.wx:
				mUrlAuthLogin = GameConfig.GetUrl(GameConfig.PHPCfg.UrlAuthWX);
					if (mLoginInfo.IsSdkLogin){
						mAuthInfo = new AuthLoginProvider.LoginAuthInfo {
							code = mLoginInfo.SdkLoginInfo.code
						};
					}else{ 
						//静默登陆
						mAuthInfo = new AuthLoginProvider.LoginAuthInfo
						{
							sdk_silence_login =true,
							account = mLoginInfo.Account,
							access_token = mLoginInfo.AccessToken
						};
					}
				break;
            // Any other type falls back to account auth. It uses this device's UDID for the access
            // group built from the developer team id and bundle identifier, and logs the type.
            default:
                mUrlAuthLogin = GameConfig.GetUrl(GameConfig.PHPCfg.UrlAuthAccount);
                string udidAccessGroup = string.Format("{0}.{1}", GameConfig.LocalCfg.DeveloperTeamId, Application.bundleIdentifier);
                mAuthInfo = new AuthLoginProvider.LoginAuthInfo { account = DeviceManager.GetUDID(udidAccessGroup) };
                Debugger.LogError("LoginTaskAuthSdk::BuildSdkAuthInfo，遗漏处理。LoginType." + mLoginInfo.LoginType);
                break;
        }
    }

    void CheckNetwork()
    {
        // With no network the player gets an alert instead; its OK shows the panel button, whose
        // tap calls CheckNetwork again. Otherwise the status text and activity indicator appear,
        // and the provider receives the auth-key URL, the login URL, the payload and the retry
        // interval. It reports through OnGetAuthLoginCall, which ends the indicator.
        if (Application.internetReachability == NetworkReachability.NotReachable)
             ShowAlert(DbcManager.GetUIText(garravex.UITextTitle.alert_cannot_connect_network), OnAlertOkClick);
        else
        {
            mController.TitleUI.UpdateCheckText.gameObject.SetActive(true);
            ActivityIndicator.Begin();
            string authKeyUrl = GameConfig.GetUrl(GameConfig.PHPCfg.UrlGetAuthKey);
            mAuthLoginProvider.Start(authKeyUrl, mUrlAuthLogin, GameConfig.NetworkCfg.ConnectRetryIntervalms, mLoginInfo.LoginType,mAuthInfo, OnGetAuthLoginCall);
        }
    }

    /// <summary>
    /// Hides the status text and panel button before opening the alert with content and call, so
    /// the retry button returns only through a callback such as OnAlertOkClick.
    /// </summary>
    void ShowAlert(string content, Callback call)
    {
        mController.TitleUI.UpdateCheckText.gameObject.SetActive(false);
        mController.TitleUI.PanelBtn.gameObject.SetActive(false);
        GameUI.Open(garravex.PanelId.alert, content, call);
    }
    /// <summary>
    /// 如果系统token与服务器token不匹配，就会进行sdk-server端重新登录
    /// </summary>
    private void SdkLoginAgain()
    { 
        mSdkLoginProvider = new SdkLoginProvider();
        // fb, qq and wx restart the same SDK login and route its result to OnSdkLoginCall; any
        // other type only logs.
        switch (mLoginInfo.LoginType)
        {
            case LoginType.fb:
                mSdkLoginProvider.Start(LoginType.fb, OnSdkLoginCall);
                break;
			case LoginType.qq:
				mSdkLoginProvider.Start(LoginType.qq, OnSdkLoginCall);
				break;
			case LoginType.wx:
				mSdkLoginProvider.Start(LoginType.wx, OnSdkLoginCall);
				break;
            default:
                Debugger.LogError("LoginTaskAuthSdk::SdkLoginAgain，遗漏处理。LoginType." + mLoginInfo.LoginType);
                break;
        }
    }
    private void AuthLoginResponse(AuthLoginProvider.Response response)
    {
        Debugger.LogFormat("LoginTaskAuthSdk::AuthLoginResponse，LoginType:{0}, AuthLoginProvider.Response.error_code:{1}"
            ,mLoginInfo.LoginType, response.error_code);
        switch (response.error_code)
        {
            // Copies the login type and the server's utc, sig, account and access_token into
            // PlayerDataMgr, then completes the task with a null result.
            case AuthLoginProvider.Response.ErrorCode.ok:
                Data.PlayerDataMgr.LoginType = mLoginInfo.LoginType;
                Data.PlayerDataMgr.AuthSessionUtc = response.utc;
                Data.PlayerDataMgr.AuthSessionSig = response.sig;
                Data.PlayerDataMgr.Account=response.account;
                Data.PlayerDataMgr.AccessToken = response.access_token;
                CallComleteRoutine(null);
                break;
            // Unlike wx_invalid_code, this case starts the SDK login at once, without an alert.
            case AuthLoginProvider.Response.ErrorCode.need_auth_again:
                //Alert需要重新登录SDK，然后继续请求服务器鉴权
                SdkLoginAgain();
                break;
             // This alert's OK starts a fresh WeChat SDK login, which then re-runs auth with the
             // new code.
             case AuthLoginProvider.Response.ErrorCode.wx_invalid_code:
                //Alert需要重新微信登录
                ShowAlert(DbcManager.GetUIText(garravex.UIText.alert_sdk_invalid_wx_code), SdkLoginAgain);
                break;
            // Any other server code ends at the generic failure alert; retrying through the panel
            // button resends the same payload.
            default:
                ShowAlert(DbcManager.GetUIText(garravex.UIText.alert_auth_login_failed), OnAlertOkClick);
                Debugger.LogError("AuthLoginResponse登录认证失败，错误码："+ response.error_code);
                break;
        }
    }

    void OnGetAuthLoginCall(AuthLoginErrorCode errorCode, AuthLoginProvider.Response response)
    {
        // The indicator started in CheckNetwork is ended before the switch, so every outcome
        // clears it.
        ActivityIndicator.End();

        switch (errorCode)
        {
            case AuthLoginErrorCode.ok:
                AuthLoginResponse(response);
                break;
            // A request-level error is shown as a network timeout. The auth-key and JSON read
            // failures share the generic failure alert with unknown codes.
            case AuthLoginErrorCode.www_error:
                ShowAlert(DbcManager.GetUIText(garravex.UITextTitle.alert_connect_network_timeout), OnAlertOkClick);
                break;
            case AuthLoginErrorCode.read_response_json_failed:
            case AuthLoginErrorCode.get_auth_key_failed:
            case AuthLoginErrorCode.read_auth_key_json_failed:
            default:
                ShowAlert(DbcManager.GetUIText(garravex.UIText.alert_auth_login_failed), OnAlertOkClick);
                Debugger.LogError("OnGetAuthLoginCall登录认证失败，错误码："+ errorCode);
                break;
        }
    }
    /// <summary>
    /// SDK登陆后的回调函数，用于给sdk_server重新请求认证
    /// </summary>
    /// <param name="loginType">SDK登陆类型</param>
    /// <param name="loginInfo">登陆返回结果</param>
    void OnSdkLoginCall(LoginType loginType, SdkLoginInfo loginInfo)
    {
        // An SDK login counts as successful only with an empty error string and an ok code. The
        // new LoginInfo has IsSdkLogin set, so BuildSdkAuthInfo takes the open_id/access_token or
        // code branch rather than the silent one.
        if (string.IsNullOrEmpty(loginInfo.error) && loginInfo.error_code == ValvotroNative.SdkErrorCode.ok)
        {
            mLoginInfo = new LoginInfo { LoginType = loginType, IsSdkLogin = true, SdkLoginInfo = loginInfo };
            BuildSdkAuthInfo();
            CheckNetwork();
        }
        else
        {
            // SDK登录失败，回到登录界面        
            mController.SwitchProcedure(new LoginProcedureStartLogin(mController));
        }
    }

    void OnAlertOkClick()
    {
        mController.TitleUI.PanelBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// The button is hidden before retrying, so a second tap cannot start another request before
    /// this one reports.
    /// </summary>
    void OnPanelClick()
    {
        mController.TitleUI.PanelBtn.gameObject.SetActive(false);
        CheckNetwork();
    }
}
