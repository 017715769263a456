using System;
using System.Net.Http;
using UnityEngine;

/// <summary>
/// Blocking HTTP for the few places that cannot wait for a coroutine, such as the crash report
/// sent from the log callback.
/// </summary>
public static class HttpRequest
{
    /// <summary>
    /// GETs url and waits for the reply, at most WWWTimeoutms. On success the body goes to
    /// response and true is returned; a network error or a status other than 2xx is logged and
    /// returns false, leaving response unchanged.
    /// </summary>
    public static bool SyncGet(string url, ref string response)
    {
        try
        {
            using (HttpClient client = new HttpClient())
            {
                client.Timeout = TimeSpan.FromMilliseconds(GameConfig.NetworkCfg.WWWTimeoutms);
                using (HttpResponseMessage reply = client.Send(new HttpRequestMessage(HttpMethod.Get, url)))
                {
                    if (!reply.IsSuccessStatusCode)
                    {
                        Debug.LogWarning("HttpRequest::SyncGet, status=" + (int)reply.StatusCode + ", url=" + url);
                        return false;
                    }
                    using (System.IO.StreamReader reader = new System.IO.StreamReader(reply.Content.ReadAsStream()))
                    {
                        response = reader.ReadToEnd();
                    }
                    return true;
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning("HttpRequest::SyncGet, error=" + e.Message + ", url=" + url);
            return false;
        }
    }
}
