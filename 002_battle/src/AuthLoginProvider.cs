/*
 * Runs a two-step login against an auth server. It first fetches an RSA key set (rkey, modulus,
 * exponent) through GetAuthKeyProvider. It then encrypts the credentials the current login type
 * needs, packs them into JSON and sends them in a GET to the login URL. Start stores every
 * parameter in fields before starting the key request, because the key callback reads them later
 * to build the second request. Errors from both network steps are mapped onto AuthLoginErrorCode
 * and reported through one stored callback.
 */
using UnityEngine;

public class AuthLoginProvider
{
    /// <summary>
    /// Credentials supplied by the caller; GetAuthDataJson chooses which fields to read by login
    /// type. The same type is reused, holding the encrypted values, as the auth_info sent to the
    /// server.
    /// </summary>
    public class LoginAuthInfo
    {
        public bool sdk_silence_login;
        public string account;
        public string access_token;
        public string code;
    }

    public class Response
    {
        public enum ErrorCode
        {
            ok                                  = 0,
            could_not_read_the_client_json      = 1, // 无法读取客户端json
            decrypt_failed                      = 2, // 解密失败
            open_config_db_failed               = 3, // 开打config_db失败
            need_auth_again                     = 4, // 需要重新认证
            check_qq_login_curl_exec_error      = 5, // 验证qq登陆curl执行错误
            wx_access_token_curl_exec_error     = 6, // 获取微信access_token错误
            wx_invalid_code                     = 7, // 无效的code
            wx_unknown_error                    = 8, // 微信服务器返回未知错误
        }

        /// <summary>
        /// The server's own result, passed to the caller as parsed; the AuthLoginErrorCode sent
        /// with it only covers transport and parsing.
        /// </summary>
        public ErrorCode error_code;
        public string account;
        public string access_token;
        public long utc;
        public string sig;
    }

    private UnityEngine.MonoBehaviour mOwner;
    private string mUrlAuthLogin;
    private int mRetryIntervalms;
    private LoginType mLoginType;
    private LoginAuthInfo mAuthInfo;
    private GetAuthKeyProvider mGetAuthKeyProvider;
    /// <summary>
    /// Held until the first result arrives; SendAuthLoginCall clears it, so the caller is notified
    /// at most once per Start.
    /// </summary>
    private Callback<AuthLoginErrorCode ,Response> mOnAuthLoginCall;

    public AuthLoginProvider(UnityEngine.MonoBehaviour owner)
    {
        mOwner = owner;
        mGetAuthKeyProvider = new GetAuthKeyProvider(owner);
    }

    public void Start(string urlGetAuthKey, string urlAuthLogin, int retryIntervalms, LoginType loginType, LoginAuthInfo authInfo, Callback<AuthLoginErrorCode, Response> onAuthLoginCall)
    {
        mUrlAuthLogin = urlAuthLogin;
        mRetryIntervalms = retryIntervalms;
        mLoginType = loginType;
        mAuthInfo = authInfo;
        mOnAuthLoginCall = onAuthLoginCall;
        // The fields above must be set first, because OnGetAuthKeyCall reads mUrlAuthLogin,
        // mRetryIntervalms, mLoginType and mAuthInfo when the key arrives.
        mGetAuthKeyProvider.Start(urlGetAuthKey, retryIntervalms, OnGetAuthKeyCall);
    }

    void StartAuthLogin(string urlAuthLogin, int retryIntervalms, string authDataJson)
    {
        UnityEngine.Debugger.LogFormat("AuthLoginProvider::StartAuthLogin，url={0}", urlAuthLogin);

        // The JSON is passed through Utility.Bin2Hex before it goes into the auth_data query
        // parameter, and the value of Utility.GetUtcNow is added as time.
        string url = string.Format("{0}?auth_data={1}&time={2}", urlAuthLogin, Utility.Bin2Hex(authDataJson), Utility.GetUtcNow());

        WWWUtility.HttpGet(mOwner, url, OnGetAuthLogin, 2, retryIntervalms);
    }

    class AuthData
    {
        public int rkey;
        public LoginAuthInfo auth_info;
    }

    /// <summary>
    /// Encrypts only the fields the login type needs with the server's RSA key and returns them as
    /// JSON together with the rkey. Fields that are not chosen stay null in the output. For
    /// example, a wx login without sdk_silence_login sends only code, while fb sends an encrypted
    /// account plus access_token as given. The switch reads mLoginType rather than a parameter, so
    /// Start must have run first.
    /// </summary>
    string GetAuthDataJson(int rkey, string modulus, string exponent, LoginAuthInfo authInfo)
    {
        string account = null;
        string accesstoken = null;
        string code = null;

        switch (mLoginType)
        {
        case LoginType.fb:
            {
                account = Utility.RSAEncryptToBase64(modulus, exponent, authInfo.account);
                accesstoken = authInfo.access_token;
                break;
            }
        case LoginType.qq:
            {
                account = Utility.RSAEncryptToBase64(modulus, exponent, authInfo.account);
                accesstoken = Utility.RSAEncryptToBase64(modulus, exponent, authInfo.access_token);
                break;
            }
        case LoginType.wx:
            {
                if (authInfo.sdk_silence_login) // sdk静默登陆
                {
                    account = Utility.RSAEncryptToBase64(modulus, exponent, authInfo.account);
                    accesstoken = Utility.RSAEncryptToBase64(modulus, exponent, authInfo.access_token);
                }
                else
                {
                    code = Utility.RSAEncryptToBase64(modulus, exponent, authInfo.code);
                }
                break;
            }
        default:
            {
                account = Utility.RSAEncryptToBase64(modulus, exponent, authInfo.account);
                break;
            }
        }
        return Newtonsoft.Json.JsonConvert.SerializeObject(new AuthData
        {
            rkey = rkey,
            auth_info = new LoginAuthInfo
            {
                sdk_silence_login = authInfo.sdk_silence_login,
                account = account,
                access_token = accesstoken,
                code = code
            }
        });
    }

    void OnGetAuthKeyCall(GetAuthKeyProvider.ErrorCode errorCode, GetAuthKeyProvider.Response response)
    {
        UnityEngine.Debugger.Log("AuthLoginProvider::OnGetAuthKeyCall，errorCode=" + errorCode);

        switch (errorCode)
        {
        case GetAuthKeyProvider.ErrorCode.ok:
            {
                // The key set from the first request is consumed here to build the second
                // request's payload.
                string authDataJson = GetAuthDataJson(response.rkey, response.modulus, response.exponent, mAuthInfo);

                StartAuthLogin(mUrlAuthLogin, mRetryIntervalms, authDataJson);
                break;
            }
        case GetAuthKeyProvider.ErrorCode.www_error:
            {
                SendAuthLoginCall(AuthLoginErrorCode.www_error);
                break;
            }
        case GetAuthKeyProvider.ErrorCode.read_auth_key_json_failed:
            {
                SendAuthLoginCall(AuthLoginErrorCode.read_auth_key_json_failed);
                break;
            }
        // Any other key error collapses to get_auth_key_failed.
        default:
            {
                SendAuthLoginCall(AuthLoginErrorCode.get_auth_key_failed);
                break;
            }
        }
    }

    void OnGetAuthLogin(WWW www)
    {
        if (!string.IsNullOrEmpty(www.error))
        {
            // 网络错误
            SendAuthLoginCall(AuthLoginErrorCode.www_error);
            UnityEngine.Debugger.LogErrorFormat("从服务器获取认证信息失败，error = {0}, url = {1}", www.error, mUrlAuthLogin);
            return;
        }

        string content = www.text;

        Response response;
        // ok is reported whenever the body parses, so the caller has to check response.error_code
        // for the server's verdict.
        if (!Utility.TryFromJson(content, out response))
        {
            // 解析失败
            SendAuthLoginCall(AuthLoginErrorCode.read_response_json_failed);
            UnityEngine.Debugger.LogError("AuthResult解析失败，authResult为null：" + content);
            return;
        }

        // 完成
        SendAuthLoginCall(AuthLoginErrorCode.ok, response);
    }


    /// <summary>
    /// Copies and clears the callback before invoking it. A callback that starts a new login
    /// therefore keeps its new handler, and later results for the old request go nowhere. response
    /// is null for every error code.
    /// </summary>
    void SendAuthLoginCall(AuthLoginErrorCode errorCode, Response response = null)
    {
        Callback<AuthLoginErrorCode, Response> call = mOnAuthLoginCall;
        mOnAuthLoginCall = null;
        if (call != null)
        {
            call(errorCode, response);
        }
    }
}
