// Stand-in for UnityEngine.WWW (Unity engine): real HTTP through HttpClient (every http(s) address sent to GAME_SERVER) and file:// reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        private static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        private static readonly List<Task> s_Pending = new List<Task>();

        private readonly Task m_Task;
        private byte[] m_Bytes;
        private string m_Error;
        private Dictionary<string, string> m_Headers = new Dictionary<string, string>();
        private AssetBundle m_Bundle;
        private bool m_BundleRead;

        public string url { get; private set; }

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            m_Task = Task.Run(() => Fetch(url, postData, headers));
            lock (s_Pending) s_Pending.Add(m_Task);
        }

        /// <summary>
        /// Both overloads ignore the version and crc, cache nothing and start a plain download.
        /// Unity's version keeps the bundle in its cache by version and checks it against the crc.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return new WWW(url); }

        /// <summary>The address the request really goes to: http(s) addresses go to GAME_SERVER with their path kept.</summary>
        internal static string Redirect(string url)
        {
            if (!url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)) return url;
            string server = Environment.GetEnvironmentVariable("GAME_SERVER");
            if (string.IsNullOrEmpty(server)) server = "http://127.0.0.1:32300";
            Uri u = new Uri(url);
            return server.TrimEnd('/') + u.PathAndQuery;
        }

        private async Task Fetch(string address, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                if (address.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    string path = Uri.UnescapeDataString(address.Substring("file://".Length));
                    if (File.Exists(path)) m_Bytes = File.ReadAllBytes(path);
                    else m_Error = "Couldn't open file " + path;
                    return;
                }
                HttpRequestMessage req = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, Redirect(address));
                if (postData != null)
                {
                    req.Content = new ByteArrayContent(postData);
                    req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                }
                if (headers != null)
                    foreach (KeyValuePair<string, string> h in headers)
                    {
                        if (req.Content != null && h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                        {
                            req.Content.Headers.Remove(h.Key);
                            req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                        else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                using (HttpResponseMessage res = await s_Client.SendAsync(req).ConfigureAwait(false))
                {
                    Dictionary<string, string> hs = new Dictionary<string, string>();
                    foreach (var h in res.Headers.Concat(res.Content.Headers)) hs[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                    hs["STATUS"] = "HTTP/1.1 " + (int)res.StatusCode + " " + res.ReasonPhrase;
                    m_Headers = hs;
                    m_Bytes = await res.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!res.IsSuccessStatusCode) m_Error = (int)res.StatusCode + " " + res.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                m_Error = e is TaskCanceledException ? "Request timeout" : (e.InnerException ?? e).Message;
            }
        }

        /// <summary>Holds the frame for up to maxSeconds of real time while a request is on its way.</summary>
        internal static void WaitForPending(float maxSeconds)
        {
            Task[] ts;
            lock (s_Pending)
            {
                s_Pending.RemoveAll(t => t.IsCompleted);
                ts = s_Pending.ToArray();
            }
            if (ts.Length > 0) Task.WaitAny(ts, TimeSpan.FromSeconds(maxSeconds));
        }

        public bool isDone { get { return m_Task.IsCompleted; } }
        /// <summary>
        /// Progress is only 0 until the request finishes and then 1. Unity's rises in steps while
        /// the download runs.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public string error { get { return isDone ? m_Error : null; } }
        public byte[] bytes { get { return isDone && m_Bytes != null ? m_Bytes : new byte[0]; } }
        public string text { get { return isDone && m_Bytes != null ? Encoding.UTF8.GetString(m_Bytes) : ""; } }
        public Dictionary<string, string> responseHeaders { get { return isDone ? m_Headers : new Dictionary<string, string>(); } }

        /// <summary>The downloaded bytes read as a bundle (a JSON object of assets); null on an error or other data.</summary>
        public AssetBundle assetBundle
        {
            get
            {
                if (!isDone || m_Error != null) return null;
                if (!m_BundleRead) { m_BundleRead = true; m_Bundle = AssetBundle.FromBytes(m_Bytes); }
                return m_Bundle;
            }
        }

        /// <summary>
        /// Dispose does nothing here, so a request that has started still runs to its end. Unity's
        /// version releases the request and aborts a download in progress.
        /// </summary>
        public void Dispose() { }

        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString((s ?? "").Replace("+", " ")); }
    }
}
