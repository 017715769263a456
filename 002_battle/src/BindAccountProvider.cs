/*
 * Binds the current login to an account in two HTTP steps. It first fetches a key (rkey, modulus,
 * exponent) through GetAuthKeyProvider. It then RSA-encrypts the bind info with that key and sends
 * it as a JSON query to the bind URL. Start stores every setting in fields because the later
 * callbacks, OnGetAuthKeyCall and OnGetBindAccount, read them from there rather than receiving
 * them. Each failure point reports its own AuthLoginErrorCode, and SendBindAccountCall clears the
 * stored callback before calling it, so a request delivers its result at most once.
 */
using pb;
using Newtonsoft.Json;
using UnityEngine;

public class BindAccountProvider
{
    /// <summary>
    /// Passed both to GetAuthKeyProvider and to WWWUtility.HttpGet.
    /// </summary>
    private MonoBehaviour mOwner;
    private string mUrlGetAuthKey;
    private string mUrlBindAccount;
    private int mRetryIntervalms;
    private LoginType mLoginType;
    private AccountBindInfo mBindInfo;

    /// <summary>
    /// Created once in the constructor and reused by every Start call.
    /// </summary>
    private GetAuthKeyProvider mGetAuthKeyProvider;

    /// <summary>
    /// Cleared by SendBindAccountCall just before it is invoked; null means no result is pending or
    /// the result was already delivered.
    /// </summary>
    private Callback<AuthLoginErrorCode, Response> mOnBindAccountCall;

    public BindAccountProvider(MonoBehaviour owner)
    {
        this.mOwner = owner;
        mGetAuthKeyProvider = new GetAuthKeyProvider(mOwner);
    }

    /// <summary>
    /// The settings are stored before the key request starts because OnGetAuthKeyCall and
    /// OnGetBindAccount read them from the fields. Calling Start again replaces the pending
    /// callback.
    /// </summary>
    public void Start(string urlGetAuthKey, string urlBindAccount, int retryIntervalms, LoginType loginType, AccountBindInfo bindInfo, Callback<AuthLoginErrorCode, Response> onBindAccountCall)
    {
        mUrlGetAuthKey = urlGetAuthKey;
        mUrlBindAccount = urlBindAccount;
        mRetryIntervalms = retryIntervalms;
        mLoginType = loginType;
        mBindInfo = bindInfo;
        mOnBindAccountCall = onBindAccountCall;
        mGetAuthKeyProvider.Start(mUrlGetAuthKey, mRetryIntervalms, OnGetAuthKeyCall);
    }

    private void StartBindAccount(string urlBindAccount, int retryIntervalms, string bindDataJson)
    {
        Debugger.LogFormat("BindAccountProvider::StartBindAccount，url={0}", urlBindAccount);
        // The query carries the bind JSON passed through Utility.Bin2Hex, plus the current UTC
        // time from Utility.GetUtcNow. The reply arrives in OnGetBindAccount.
        string urlBeginWar = string.Format("{0}?bind_data={1}&time={2}", urlBindAccount, Utility.Bin2Hex(bindDataJson), Utility.GetUtcNow());
        WWWUtility.HttpGet(mOwner, urlBeginWar, OnGetBindAccount, 2, retryIntervalms);
    }

    private string GetBindDataJson(int rkey, string modulus, string exponent, AccountBindInfo bindInfo)
    {
        // For fb logins the access token is sent unencrypted; for every other login type it is
        // RSA-encrypted like the other fields.
        string access_token = mLoginType == LoginType.fb ? bindInfo.access_token : Utility.RSAEncryptToBase64(modulus, exponent, bindInfo.access_token);
        // rkey is copied unencrypted from the key response, while udid, account and code are each
        // encrypted with the same modulus and exponent.
        return JsonConvert.SerializeObject(new BindData
        {
            rkey = rkey,
            bind_info = new AccountBindInfo
            {
                udid = Utility.RSAEncryptToBase64(modulus, exponent, bindInfo.udid),
                account = Utility.RSAEncryptToBase64(modulus, exponent, bindInfo.account),
                access_token = access_token,
                code = Utility.RSAEncryptToBase64(modulus, exponent, bindInfo.code),
            }
        });
    }

    private void OnGetAuthKeyCall(GetAuthKeyProvider.ErrorCode errorCode, GetAuthKeyProvider.Response response)
    {
        Debugger.Log("BindAccountProvider::OnGetAuthKeyCall，errorCode=" + errorCode);
        // Only ok goes on to the bind request. www_error and read_auth_key_json_failed map to the
        // AuthLoginErrorCode of the same name, and any other key error becomes
        // get_auth_key_failed.
        switch (errorCode)
        {
            case GetAuthKeyProvider.ErrorCode.ok:
                {
                    string bindDataJson = GetBindDataJson(response.rkey, response.modulus, response.exponent, mBindInfo);
                    StartBindAccount(mUrlBindAccount, mRetryIntervalms, bindDataJson);
                }
                break;
            case GetAuthKeyProvider.ErrorCode.www_error:
                SendBindAccountCall(AuthLoginErrorCode.www_error, null);
                break;
            case GetAuthKeyProvider.ErrorCode.read_auth_key_json_failed:
                SendBindAccountCall(AuthLoginErrorCode.read_auth_key_json_failed, null);
                break;
            default:
                SendBindAccountCall(AuthLoginErrorCode.get_auth_key_failed, null);
                break;
        }
    }

    private void OnGetBindAccount(WWW www)
    {
        // A transport error ends the flow with www_error before the body is read.
        if (!string.IsNullOrEmpty(www.error))
        {
            SendBindAccountCall(AuthLoginErrorCode.www_error);
            Debugger.LogErrorFormat("从服务器获取认证信息失败，error = {0}, url = {1}", www.error, mUrlBindAccount);
            return;
        }

        string bind_data = www.text;
        Response response;
        if (!Utility.TryFromJson(bind_data, out response))
        {
            SendBindAccountCall(AuthLoginErrorCode.read_response_json_failed);
            Debugger.LogError("OnGetBindAccount解析失败，authResult为null：" + bind_data);
            return;
        }
        // ok here only means the reply parsed; the server's own verdict is in response.error_code,
        // which the callback has to check.
        SendBindAccountCall(AuthLoginErrorCode.ok, response);
    }

    private void SendBindAccountCall(AuthLoginErrorCode errorCode, Response response = null)
    {
        // The field is read and cleared before the call, so the callback can start a new bind
        // without its new callback being wiped, and any later send for this request does nothing.
        Callback<AuthLoginErrorCode, Response> call = mOnBindAccountCall;
        mOnBindAccountCall = null;
        if (call != null) call(errorCode, response);
    }

    /// <summary>
    /// Serialized as the bind_data payload; the field names become the JSON keys.
    /// </summary>
    private class BindData
    {
        public int rkey;
        public AccountBindInfo bind_info;
    }

    public class AccountBindInfo
    {
        public string udid;
        public string account;
        public string access_token;
        public string code;
    }

    /// <summary>
    /// Parsed from the bind URL's reply; error_code carries the server's result.
    /// </summary>
    public class Response
    {
        public enum ErrorCode
        {
            ok, // 成功
            has_bound_this_already, // 服务器有绑定关系，而且绑定的帐号跟数据库里面一样;
            has_bound_another_already_n_this_has_exsit, // 服务器有绑定关系，而且绑定的帐号跟数据库里面不一样，新绑定的帐号在数据库里也存在;
            has_bound_another_already_n_this_not_exsit, // 服务器有绑定关系，而且绑定的帐号跟数据库里面不一样，新绑定的帐号在数据库里不存在;
            could_not_read_the_client_json, // 客户端发送过来的JSON解析失败;
            decrypt_failed, // 解密失败;
            wx_access_token_curl_exec_error, // 访问微信服务器使用access token失败;
            wx_invalid_code, // 原始code无效;
            wx_unknown_error, // 其他解析错误;
            open_account_db_failed, // 连接账号库失败;
            open_game_db_failed, // 连接游戏库失败;
            udid_user_id_is_zero, // 根据绑定数据查询用户ID，结果无法查询;
            open_houtai_db_failed, // 连接后台库失败
        }

        public ErrorCode error_code;
        public string account;
        public string access_token;
        public string user_name;
        public int user_level;
    }
}
