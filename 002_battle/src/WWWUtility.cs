using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// WWW 实现的是基于HTTP的通信。
/// http://docs.unity3d.com/ScriptReference/WWW.html 
/// </summary>
public class WWWUtility {
    /// <summary>
    /// http的GET请求
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="url"></param>
    /// <param name="callback"></param>
    /// <param name="retryCount">请求失败重试次数。重试次数为0的时候，直到请求成功，否则按给定的次数重试，不管请求是否成功都会都调用回调函数。</param>
    /// <param name="retryDelayms">两次请求间隔时间（毫秒），重试次数为 0 该参数无效</param>
    public static void HttpGet(MonoBehaviour owner, string url, Callback<WWW> callback, int retryCount = 0, int retryDelayms = 0) {
        // Returns at once; the callback fires later, on a frame after the request ends.
        owner.StartCoroutine(StartHttpGet(url, callback, retryCount, retryDelayms));
    }

    /// <summary>
    /// http的POST请求
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="url"></param>
    /// <param name="param"></param>
    /// <param name="callback"></param>
    public static void HttpPost(MonoBehaviour owner, string url, Dictionary<string, string> param, Callback<WWW> callback, int retryCount = 0, int retryDelayms = 0) {
        // Builds a form body from the pairs, with "&" after each one, so {a:1, b:2} becomes
        // "a=1&b=2&".
        StringBuilder strParam = new StringBuilder();
        foreach (KeyValuePair<string, string> kvp in param) {
            strParam.Append(kvp.Key);
            strParam.Append("=");
            strParam.Append(kvp.Value);
            strParam.Append("&");
        }
        byte[] postData = Encoding.UTF8.GetBytes(strParam.ToString());
        Dictionary<string, string> headers = new Dictionary<string, string>();
        // This header tells the server to read the bytes as a form body and not as raw data.
        headers.Add("content-type", "application/x-www-form-urlencoded");
        // Forwards to the byte array overload, so the retry rules are the same for both.
        HttpPost(owner, url, postData, headers, callback, retryCount, retryDelayms);
    }

    public static void HttpPost(MonoBehaviour owner, string url, byte[] postData,
        Dictionary<string, string> headers, Callback<WWW> callback, int retryCount = 0, int retryDelayms = 0) {
        owner.StartCoroutine(StartHttpPost(url, postData, headers, callback, retryCount, retryDelayms));
    }

    public static void HttpPost(MonoBehaviour owner, string url, string fileFieldName, byte[] fileContents, string fileNameWithExtension,
        string mimeType, Callback<WWW> callback, int retryCount = 0, int retryDelayms = 0, string infoFieldName = null, string infoContent = null) {
        WWWForm form = new WWWForm();
        // The extra text field is added only when both its name and its content are non-empty;
        // otherwise only the file is sent.
        if (!string.IsNullOrEmpty(infoFieldName) && !string.IsNullOrEmpty(infoContent)) {
            form.AddField(infoFieldName, infoContent);
        }
        form.AddBinaryData(fileFieldName, fileContents, fileNameWithExtension, mimeType);
        // The form is reused unchanged on every retry.
        owner.StartCoroutine(StartHttpPost(url, form, callback, retryCount, retryDelayms));
    }

    private static IEnumerator StartHttpPost(string url, WWWForm form, Callback<WWW> callback, int retryCount, int retryDelayms) {
        int count = 0;
        while (true) {
            // The count starts at 1 on the first attempt, so it counts attempts made, not retries.
            ++count;
            WWW www = new WWW(url, form);
            // Suspends the coroutine until the request completes, whether it succeeds or fails.
            yield return www;
            if (www.error == null) {
                callback(www);
                // Dispose runs as soon as the callback returns, so the callback must read the
                // response while it runs.
                www.Dispose();
                break;
            }
            if (retryCount > 0 && count >= retryCount) {
                callback(www);
                www.Dispose();
                break;
            }
            // With no delay, the next attempt starts right after a failure.
            if (retryDelayms > 0) {
                Debugger.LogFormat("WWW重试次数{0}，url：{1}", count, url);
                // Float division keeps fractions: 1500 ms waits 1.5 seconds, where integer
                // division of 500 by 1000 would give 0.
                yield return new WaitForSeconds(retryDelayms / 1000f);
            }
        }
    }

    public static void LoadAssetBundle(MonoBehaviour owner, string url, Hash128 hash, uint crc, Callback<WWW> callback, int retryCount = 0, int retryDelayms = 0) {
        owner.StartCoroutine(StartLoadAssetBundle(url, hash, crc, callback, retryCount, retryDelayms));
    }

    private static IEnumerator StartHttpGet(string url, Callback<WWW> callback, int retryCount, int retryDelayms) {
        int count = 0;
        while (true) {
            ++count;
            // A new WWW is made on each pass, because the failed one is not disposed and is not
            // reused.
            WWW www = new WWW(url);
            yield return www;
            if (www.error == null) {
                callback(www);
                www.Dispose();
                break;
            }
            if (retryCount > 0 && count >= retryCount) {
                callback(www);
                www.Dispose();
                break;
            }
            if (retryDelayms > 0) {
                Debugger.LogFormat("WWW重试次数{0}，url：{1}", count, url);
                yield return new WaitForSeconds(retryDelayms / 1000f);
            }
        }
    }

    private static IEnumerator StartHttpPost(string url, byte[] postData, Dictionary<string, string> headers, Callback<WWW> callback, int retryCount, int retryDelayms) {
        int count = 0;
        while (true) {
            ++count;
            // The same postData array and headers are sent again on each retry.
            WWW www = new WWW(url, postData, headers);
            yield return www;
            if (www.error == null) {
                callback(www);
                www.Dispose();
                break;
            }
            if (retryCount > 0 && count >= retryCount) {
                callback(www);
                www.Dispose();
                break;
            }
            if (retryDelayms > 0) {
                Debugger.LogFormat("WWW重试次数{0}，url：{1}", count, url);
                yield return new WaitForSeconds(retryDelayms / 1000f);
            }
        }
    }

    private static IEnumerator StartLoadAssetBundle(string url, Hash128 hash, uint crc, Callback<WWW> callback, int retryCount, int retryDelayms) {
        int count = 0;
        while (true) {
            ++count;
            // Unity caches the bundle by url and hash, so a cached copy can be returned without
            // downloading it again; crc is the checksum the data must match.
            WWW www = WWW.LoadFromCacheOrDownload(url, hash, crc);
            yield return www;
            if (www.error == null) {
                callback(www);
                www.Dispose();
                break;
            }
            if (retryCount > 0 && count >= retryCount) {
                callback(www);
                www.Dispose();
                break;
            }
            if (retryDelayms > 0) {
                Debugger.LogFormat("WWW重试次数{0}，url：{1}", count, url);
                yield return new WaitForSeconds(retryDelayms / 1000f);
            }
        }
    }
}
