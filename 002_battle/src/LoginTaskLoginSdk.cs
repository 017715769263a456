/*
 * Chooses how the player logs in. If saved settings hold any login type other than nil, the task
 * completes at once with those saved credentials; otherwise it shows the login buttons. Guest
 * login completes with the device UDID. The fb, qq and wx buttons start an SdkLoginProvider, and a
 * successful result completes the task with IsSdkLogin set.
 */
using UnityEngine;

public class LoginTaskLoginSdk : LoginTask
{
    private SdkLoginProvider mSdkLoginProvider;

    public LoginTaskLoginSdk(TitleController controller, Callback<object> onCompleted) : base(controller, onCompleted)
    {
    }

    protected override void OnStart()
    {
        GameSave.AccountSetting accountSetting = GamePrefs.GetAccountSetting();
        // This LoginInfo carries AccessToken without IsSdkLogin, which sends fb, qq and wx through
        // the silent-login payload in LoginTaskAuthSdk.
        if (accountSetting.LoginType != LoginType.nil)
        {
            CallComleteRoutine(new LoginInfo
            {
                LoginType = accountSetting.LoginType,
                Account = accountSetting.Account,
                Password = accountSetting.Password,
                AccessToken = accountSetting.AccessToken
            });
        }
        else
        {
            mSdkLoginProvider = new SdkLoginProvider();
            mController.TitleUI.SdkLoginContainer.SetActive(true);
            // 游客模式随时可以用
            mController.TitleUI.GuestLoginBtn.gameObject.SetActive(true);
            mController.TitleUI.FBLoginBtn.gameObject.SetActive(Application.isMobilePlatform);
            Debugger.LogFormat("isMobilePlatform:{0}, platform:{1}, IsSubmitVersion:{2}", Application.isMobilePlatform, Application.platform, GameConfig.IsSubmitVersion());
            // The qq and wx buttons show only on a mobile platform that is not the macOS editor
            // and not a submit build. For example, a mobile device in a non-submit build shows all
            // four buttons.
            if (!Application.isMobilePlatform || Application.platform == RuntimePlatform.OSXEditor|| GameConfig.IsSubmitVersion())
            {//桌面版以测试、调试为主，禁用QQ、WX；上架版明确不支持QQ/WX登录。
				mController.TitleUI.QQLoginBtn.gameObject.SetActive(false);
				mController.TitleUI.WXLoginBtn.gameObject.SetActive(false);
            }
            else
            {
				mController.TitleUI.QQLoginBtn.gameObject.SetActive(true);
				mController.TitleUI.WXLoginBtn.gameObject.SetActive(true);
            }
            // Clearing before adding keeps one handler per button if this task starts again on the
            // same TitleUI.
            mController.TitleUI.GuestLoginBtn.onClick.RemoveAllListeners();
            mController.TitleUI.FBLoginBtn.onClick.RemoveAllListeners();
            mController.TitleUI.QQLoginBtn.onClick.RemoveAllListeners();
            mController.TitleUI.WXLoginBtn.onClick.RemoveAllListeners();

            mController.TitleUI.GuestLoginBtn.onClick.AddListener(OnGuestLoginClick);
            mController.TitleUI.FBLoginBtn.onClick.AddListener(OnFBLoginClick);
            mController.TitleUI.QQLoginBtn.onClick.AddListener(OnQQLoginClick);
            mController.TitleUI.WXLoginBtn.onClick.AddListener(OnWXLoginClick);
        }
    }

    protected override void OnUpdate()
    {

    }

    void OnSdkLoginCall(LoginType loginType, SdkLoginInfo loginInfo)
    {
        // A failed SDK result completes nothing, and the buttons stay active so the player can
        // choose again.
        if (string.IsNullOrEmpty(loginInfo.error) && loginInfo.error_code == ValvotroNative.SdkErrorCode.ok)
        {
            CallComleteRoutine(new LoginInfo { LoginType = loginType, IsSdkLogin = true,  SdkLoginInfo = loginInfo });
        }
    }

    void OnReenterGameClick()
    {
        SceneLoader.Load(SceneType.title, SceneType.nil);
    }

    void OnGuestLoginClick()
    {
        // The access group joins team id and bundle id with a dot; for example, team id ABC and
        // bundle id x.y give ABC.x.y.
        string udidAccessGroup = string.Format("{0}.{1}", GameConfig.LocalCfg.DeveloperTeamId, Application.bundleIdentifier);
        Debugger.Log("udidAccessGroup：" + udidAccessGroup);
        string udid = DeviceManager.GetUDID(udidAccessGroup);
        // Without a UDID, the alert's callback reloads the title scene instead of continuing.
        if (string.IsNullOrEmpty(udid))
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_get_udid_failed),new Callback(OnReenterGameClick));
        }
        else
        {
            Debugger.Log("UDID length：" + udid.Length);
            CallComleteRoutine(new LoginInfo { LoginType = LoginType.guest, Account = udid });
        }
    }


    void OnFBLoginClick()
    {
        mSdkLoginProvider.Start(LoginType.fb, OnSdkLoginCall);
    }

	void OnQQLoginClick(){
		mSdkLoginProvider.Start(LoginType.qq, OnSdkLoginCall);
	}

	void OnWXLoginClick(){
		mSdkLoginProvider.Start(LoginType.wx, OnSdkLoginCall);
	}
}
