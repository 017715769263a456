/*
 * Fetches an RSA key set from the auth server with an HTTP GET and passes the parsed reply to one
 * stored callback. The outer ErrorCode covers only transport and parsing, while
 * Response.error_code carries the server's own result. The callback is cleared before it is
 * called, so each Start reports once.
 */
using UnityEngine;

public class GetAuthKeyProvider
{
    public enum ErrorCode
    {
        ok                      = 0,
        www_error               = 1,
        read_auth_key_json_failed 
                                = 2,
    }

    public class Response
    {
        public enum ErrorCode
        {
            ok                  = 0,    // OK
            new_rsa_key_failed  = 1,    // 生成rsa失败
            open_auth_db_failed = 2,    // 打开认证db失败
            get_rkey_failed     = 3,    // 获取rkey失败
        }

        public ErrorCode error_code;
        public int rkey;
        public string modulus;
        public string exponent;
    }

    private MonoBehaviour mOwner;
    private Callback<ErrorCode, Response> mOnGetAuthKeyCall;

    public GetAuthKeyProvider(MonoBehaviour owner)
    {
        mOwner = owner;
    }

    public void Start(string urlGetAuthKey, int retryIntervalms, Callback<ErrorCode, Response> onGetAuthKeyCall)
    {
        mOnGetAuthKeyCall = onGetAuthKeyCall;

        UnityEngine.Debugger.Log("GetAuthKeyProvider::Start, url=" + urlGetAuthKey);

        // The value of Utility.GetUtcNow is appended as the time parameter.
        string url = string.Format("{0}?time={1}", urlGetAuthKey, Utility.GetUtcNow());

        WWWUtility.HttpGet(mOwner, url, OnGetAuthKeyInfo, 2, retryIntervalms);
    }

    void OnGetAuthKeyInfo(WWW www)
    {
        // A network failure is reported without reading the body, and the request URL is logged
        // with the error.
        if (!string.IsNullOrEmpty(www.error))
        {
            // 网络错误
            SendGetAuthKeyCall(ErrorCode.www_error);
            UnityEngine.Debugger.LogErrorFormat("从服务器获取auth key失败，error = {0}, url = {1}", www.error, www.url);
            return;
        }

        string content = www.text;

        Response response;
        // A reply that fails to parse is reported as read_auth_key_json_failed with a null
        // response.
        if (!Utility.TryFromJson(content, out response))
        {
            // 解析失败
            SendGetAuthKeyCall(ErrorCode.read_auth_key_json_failed);
            UnityEngine.Debugger.LogErrorFormat("AuthKeyInfo解析失败，authKeyInfo为null，content = {0}， url = {1}", content, www.url);
            return;
        }

        // 完成
        SendGetAuthKeyCall(ErrorCode.ok, response);
    }


    /// <summary>
    /// The field is nulled before the call, so a callback that calls Start again keeps its new
    /// handler instead of having it wiped.
    /// </summary>
    void SendGetAuthKeyCall(ErrorCode errorCode, Response response = null)
    {
        Callback<ErrorCode, Response> call = mOnGetAuthKeyCall;
        mOnGetAuthKeyCall = null;
        if (call != null)
        {
            call(errorCode, response);
        }
    }
}
