/*
 * Drives Facebook login and reports each login outcome as an SdkLoginInfo to
 * SdkManager.LoginResult. Login first initializes the SDK if needed. StartLogin then reuses a
 * current token or requests read permissions, and HandleResult maps the result to an error code.
 * The platform subclasses add nothing.
 */
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using Debug = UnityEngine.Debug;


//SDK异常码
public enum SdkLoginErrorCode
{
    /// <summary>
    /// Zero means success; every failure is a negative value.
    /// </summary>
    ok = 0,                                 //登录成功
    auth_failed = -1,                       //授权失败
    login_failed = -2,                      //登录失败
    login_canceled = -3,                    //登录取消
    login_network_error = -4,               //网络异常
    qq_not_install = -5,                    //未安装QQ
    qq_not_support_api = -6,                //QQ不支持该接口
    wx_not_install = -7,                    //未安装微信
    wx_not_support_api = -8,                //微信不支持该接口
    login_timeout = -9,                     //登录超时
}

//登录信息
public class SdkLoginInfo
{
    /// <summary>
    /// SendLoginResult fills only error_code, open_id and access_token, so error and code stay null
    /// on this path.
    /// </summary>
    public string error;                    //错误描述
    public SdkLoginErrorCode error_code;    //错误码
    public string open_id;                  //OpenID
    public string access_token;             //Access Token
    //只有微信使用
    public string code;                     //微信授权码
}

//图片选取信息
public class ImagePickInfo
{
    public bool success;
    public string image_data_base64;
    public double width;
    public double height;
}

public class FBSdk
{
    public void Login()
    {
        if (FB.IsInitialized)
        {
            StartLogin();
        }
        else
        {
            // Login continues in OnInitComplete once initialization finishes; OnHideUnity handles
            // the SDK hiding or showing the game.
            FB.Init(OnInitComplete, OnHideUnity);
        }
    }

    public void Logout()
    {
        // Does nothing when the SDK was never initialized or no user is logged in, and reports no
        // result.
        if (FB.IsInitialized && FB.IsLoggedIn)
        {
            FB.LogOut();
        }
        
    }

    private void OnInitComplete()
    {
        if (FB.IsInitialized)
        {
            StartLogin();
        }
        else
        {
            Debugger.LogError("FBSdk::OnInitComplete:Facebook SDK初始化失败");
            // Init failure is reported as auth_failed with a null id and token.
            SendLoginResult(SdkLoginErrorCode.auth_failed, null, null);
        }
    }

    private void OnHideUnity(bool isGameShown)
 {
        Debug.Log("FBSdk::OnHideUnity:isGameShown:" + isGameShown);
        // Pauses game time while the SDK hides the game, and restores normal speed (1) when it
        // returns.
        Time.timeScale = isGameShown ? 1 : 0;
    }

    private void StartLogin()
    {
        AccessToken currentAccessToken = AccessToken.CurrentAccessToken;
        // A new login is needed unless the SDK reports logged in and holds a token with a user id;
        // otherwise the cached token is reported as success without any dialog.
        if (!FB.IsLoggedIn || currentAccessToken == null || string.IsNullOrEmpty(currentAccessToken.UserId))
        {
            //权限参考
            //https://developers.facebook.com/docs/facebook-login/permissions/
            FB.LogInWithReadPermissions(new List<string>() { "public_profile", "email", "user_friends" }, HandleResult);
        }
        else
        {
            SendLoginResult(SdkLoginErrorCode.ok, currentAccessToken.UserId, currentAccessToken.TokenString);
        }
    }
    
    /// <summary>
    /// Checks run in order: null result, error text, cancellation, then a non-empty raw payload. An
    /// errored result therefore counts as a network error even if it also carries a payload.
    /// </summary>
    private void HandleResult(ILoginResult result)
    {
        Debug.Log("FBSdk::HandleResult:IsLoggedIn:" + FB.IsLoggedIn);
        if (result == null)
        {
            Debug.LogError("FBSdk::HandleResult:Null Response");
            SendLoginResult(SdkLoginErrorCode.login_failed, null, null);
        }
        else if (!string.IsNullOrEmpty(result.Error))
        {
            Debug.LogError("FBSdk::HandleResult:Error:" + result.Error);
            SendLoginResult(SdkLoginErrorCode.login_network_error, null, null);
        }
        else if (result.Cancelled)
        {
            Debug.Log("FBSdk::HandleResult:Cancelled");
            SendLoginResult(SdkLoginErrorCode.login_canceled, null, null);
        }
        else if (!string.IsNullOrEmpty(result.RawResult))
        {
            Debug.Log("FBSdk::HandleResult:Success Response");
            // Falls back to the SDK's current token when the result carries none; if both are
            // null, the login is reported as failed.
            var response = result.AccessToken;
            if (response == null)
                response = AccessToken.CurrentAccessToken;
            if (response == null)
                SendLoginResult(SdkLoginErrorCode.login_failed, null, null);
            else
                SendLoginResult(SdkLoginErrorCode.ok, response.UserId, response.TokenString);
        }
        else
        {
            Debug.LogError("FBSdk::HandleResult:Empty Response");
            SendLoginResult(SdkLoginErrorCode.login_failed, null, null);
        }
    }
    
    private void SendLoginResult(SdkLoginErrorCode errCode, string userId, string token)
    {
        Debug.LogFormat("FBSdk::SendLoginResult:UserId:{0}", userId);
        // open_id carries the Facebook user id and access_token the token string.
        SdkManager.LoginResult(new SdkLoginInfo { error_code = errCode, open_id = userId, access_token = token });
    }
}

public class FBSdkAndroid : FBSdk
{
}

public class FBSdkiOS : FBSdk
{
}
