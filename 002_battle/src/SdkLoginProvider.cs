/*
 * Runs one SDK login. Start keeps the caller's callback, shows a busy indicator and asks
 * SdkManager to log in. When the result arrives, OnLoginCall hides the indicator and opens an
 * alert that matches the error, if there is one. It then passes the result to LoginResult, which
 * calls the stored callback at most once. The callback runs on failure as well as on success, so
 * the caller must inspect the returned info itself.
 */
using UnityEngine;

public class SdkLoginProvider
{
    Callback<LoginType, SdkLoginInfo>    mOnSdkLoginCall;

    public SdkLoginProvider()
    {
    }

    public void Start(LoginType loginType, Callback<LoginType,SdkLoginInfo> onSdkLoginCall)
    {
        mOnSdkLoginCall = onSdkLoginCall;

        ActivityIndicator.Begin();
        SdkManager.Login(loginType, OnLoginCall);
    }

    void OnLoginCall(LoginType loginType, SdkLoginInfo loginInfo)
    {
        Debugger.Log("Sdk登录结果：" + loginInfo.error_code);
        ActivityIndicator.End();
        // A non-empty error string takes precedence. It always shows the auth-failed alert, and
        // error_code is only looked at when the string is null or empty.
        if (!string.IsNullOrEmpty(loginInfo.error))
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_sdk_login_auth_failed));
            Debugger.Log("Sdk登录结果，error：" + loginInfo.error);
        }
        else
        {
            switch (loginInfo.error_code)
            {
                case SdkLoginErrorCode.auth_failed:
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_sdk_login_auth_failed));
                    break;
                case SdkLoginErrorCode.qq_not_install:
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_qq_not_install_yet));
                    break;
                case SdkLoginErrorCode.qq_not_support_api:
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_qq_not_support_sdk_api));
                    break;
                case SdkLoginErrorCode.wx_not_install:
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_wx_not_install_yet));
                    break;
                case SdkLoginErrorCode.wx_not_support_api:
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_wx_not_support_sdk_api));
                    break;
                // The two network cases take their text from the title text table; the other cases
                // use the general text table.
                case SdkLoginErrorCode.login_network_error:
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UITextTitle.alert_cannot_connect_network));
                    break;
                case SdkLoginErrorCode.login_timeout:
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UITextTitle.alert_connect_network_timeout));
                    break;
                case SdkLoginErrorCode.login_failed:
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_sdk_login_failed));
                    break;
                // Any code not listed here opens no alert, but the result is still handed on
                // below.
                default:
                    break;
            }
        }

        LoginResult(loginType, loginInfo);
    }

    void LoginResult(LoginType loginType, SdkLoginInfo loginInfo)
    {
        var call = mOnSdkLoginCall;
        // The field is cleared before the call, so only the first result reaches the caller.
        mOnSdkLoginCall = null;

        if (null != call)
        {
            call(loginType, loginInfo);
        }
    }
}
