// Stand-in for Unity's WWW and WWWForm: real HTTP through HttpClient, run in the background; file:// URLs read
// the file. A coroutine that yields the WWW waits until it is done. Asset bundles serve the Resources folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine {
    /// <summary>
    /// Empty here, whereas Unity's Hash128 holds a 128-bit value; LoadFromCacheOrDownload ignores
    /// it anyway.
    /// </summary>
    public struct Hash128 { }

    public class WWWForm {
        readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
        readonly List<Tuple<string, byte[], string, string>> m_Files = new List<Tuple<string, byte[], string, string>>();

        public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) {
            m_Files.Add(Tuple.Create(fieldName, contents, fileName, mimeType));
        }

        // Multipart when a file is in it, else url-encoded, as Unity sends them.
        internal HttpContent ToContent() {
            if (m_Files.Count == 0) return new FormUrlEncodedContent(m_Fields);
            MultipartFormDataContent content = new MultipartFormDataContent();
            foreach (KeyValuePair<string, string> f in m_Fields) content.Add(new StringContent(f.Value, Encoding.UTF8), f.Key);
            foreach (Tuple<string, byte[], string, string> f in m_Files) {
                ByteArrayContent file = new ByteArrayContent(f.Item2);
                file.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(f.Item4 ?? "application/octet-stream");
                content.Add(file, f.Item1, f.Item3 ?? "file.dat");
            }
            return content;
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable {
        static readonly HttpClient s_Client = new HttpClient();

        class Result { public byte[] bytes = new byte[0]; public string error; }

        readonly Task<Result> m_Task;
        readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
        AssetBundle m_AssetBundle;

        public WWW(string url) { this.url = url; m_Task = Send(url, null, null); }
        public WWW(string url, WWWForm form) { this.url = url; m_Task = Send(url, form.ToContent(), null); }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers) {
            this.url = url;
            m_Task = Send(url, new ByteArrayContent(postData ?? new byte[0]), headers);
        }
        WWW(string url, AssetBundle bundle) { this.url = url; m_AssetBundle = bundle; m_Task = Task.FromResult(new Result()); }

        /// <summary>
        /// Unlike Unity, nothing is downloaded or cached, and hash and crc are not checked. The
        /// bundle is named after the URL's file name, so …/bundles/hero.unity3d?v=2 gives "hero",
        /// and the WWW is done at once with no bytes.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, Hash128 hash, uint crc) {
            string name = url.Split('?')[0].TrimEnd('/');
            return new WWW(url, new AssetBundle { name = Path.GetFileNameWithoutExtension(name) });
        }

        public string url { get; private set; }
        public bool isDone { get { return m_Task.IsCompleted; } }
        /// <summary>
        /// Jumps from 0 to 1 when the request completes; Unity reports the fraction downloaded.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public string error { get { return isDone ? m_Task.Result.error : null; } }
        public byte[] bytes { get { return isDone ? m_Task.Result.bytes : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public AssetBundle assetBundle { get { return m_AssetBundle; } }
        public override bool keepWaiting { get { return !isDone; } }

        public void Dispose() { if (!isDone) m_Cancel.Cancel(); }

        async Task<Result> Send(string url, HttpContent body, Dictionary<string, string> headers) {
            Result r = new Result();
            try {
                Uri uri = new Uri(url);
                if (uri.IsFile) {
                    r.bytes = await File.ReadAllBytesAsync(uri.LocalPath, m_Cancel.Token);
                    return r;
                }
                HttpRequestMessage request = new HttpRequestMessage(body == null ? HttpMethod.Get : HttpMethod.Post, uri) { Content = body };
                if (headers != null)
                    foreach (KeyValuePair<string, string> h in headers) {
                        if (body != null && h.Key.Equals("content-type", StringComparison.OrdinalIgnoreCase))
                            body.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse(h.Value);
                        else request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                using (HttpResponseMessage response = await s_Client.SendAsync(request, m_Cancel.Token).ConfigureAwait(false)) {
                    r.bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode) r.error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            } catch (Exception ex) {
                r.error = ex.Message;
            }
            return r;
        }
    }
}
