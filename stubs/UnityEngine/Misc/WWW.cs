// Stand-in for the engine's WWW, WWWForm and UnityWebRequest: real HTTP through System.Net.Http, finished on a worker
// thread; the frame loop waits briefly for requests in flight.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using UnityEngine.Headless;

namespace UnityEngine
{
    internal static class Http
    {
        internal static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        internal sealed class Result
        {
            public volatile bool done;
            public byte[] bytes = new byte[0];
            public string error;
            public long code;
            public Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        internal static Result Send(string method, string url, byte[] body, Dictionary<string, string> headers)
        {
            Result r = new Result();
            HttpRequestMessage req;
            try { req = new HttpRequestMessage(new HttpMethod(method), url); }
            catch (Exception e) { r.error = e.Message; r.done = true; return r; }
            string contentType = null;
            if (headers != null)
                foreach (KeyValuePair<string, string> h in headers)
                {
                    if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = h.Value;
                    else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
            if (body != null)
            {
                req.Content = new ByteArrayContent(body);
                req.Content.Headers.TryAddWithoutValidation("Content-Type", contentType ?? "application/x-www-form-urlencoded");
            }
            Task.Run(async () =>
            {
                try
                {
                    using (HttpResponseMessage resp = await Client.SendAsync(req))
                    {
                        r.bytes = await resp.Content.ReadAsByteArrayAsync();
                        r.code = (long)resp.StatusCode;
                        foreach (var h in resp.Headers) r.headers[h.Key] = string.Join(", ", h.Value);
                        foreach (var h in resp.Content.Headers) r.headers[h.Key] = string.Join(", ", h.Value);
                        if (!resp.IsSuccessStatusCode) r.error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                    }
                }
                catch (Exception e) { r.error = e.InnerException != null ? e.InnerException.Message : e.Message; }
                finally { r.done = true; }
            });
            Engine.s_Pending.Add(() => r.done);
            return r;
        }
    }

    public sealed class WWWForm
    {
        readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
        readonly Dictionary<string, string> m_Headers = new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };

        public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        /// <summary>
        /// Bytes are decoded as UTF-8 into an ordinary url-encoded field and fileName and mimeType
        /// are dropped; Unity sends such a form as multipart/form-data.
        /// </summary>
        public void AddBinaryData(string fieldName, byte[] contents) { AddField(fieldName, Encoding.UTF8.GetString(contents)); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) { AddBinaryData(fieldName, contents); }
        public Dictionary<string, string> headers { get { return m_Headers; } }

        public byte[] data
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (KeyValuePair<string, string> f in m_Fields)
                {
                    if (sb.Length > 0) sb.Append('&');
                    sb.Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }
    }

    public sealed class WWW : CustomYieldInstruction, IDisposable
    {
        readonly Http.Result m_Result;
        readonly string m_Url;

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            m_Url = url;
            m_Result = Http.Send(postData == null ? "GET" : "POST", url, postData, headers);
        }

        public string url { get { return m_Url; } }
        public bool isDone { get { return m_Result.done; } }
        /// <summary>
        /// Jumps from 0 to 1 on completion, with no fractions between as Unity reports.
        /// </summary>
        public float progress { get { return m_Result.done ? 1f : 0f; } }
        public float uploadProgress { get { return m_Result.done ? 1f : 0f; } }
        public string error { get { return m_Result.done ? m_Result.error : null; } }
        public byte[] bytes { get { return m_Result.bytes; } }
        public int bytesDownloaded { get { return m_Result.bytes.Length; } }
        public string text { get { return m_Result.done ? Encoding.UTF8.GetString(m_Result.bytes).TrimStart('\uFEFF') : ""; } }
        public Dictionary<string, string> responseHeaders { get { return m_Result.headers; } }
        /// <summary>
        /// A new blank texture each call; the response bytes are never decoded as an image, unlike
        /// Unity.
        /// </summary>
        public Texture2D texture { get { return new Texture2D(2, 2); } }
        public override bool keepWaiting { get { return !m_Result.done; } }
        /// <summary>
        /// Empty here; the request runs on, where Unity's Dispose stops a download in progress.
        /// </summary>
        public void Dispose() { }
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s); }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        internal Http.Result m_Result;
        public byte[] data { get { return m_Result == null ? null : m_Result.bytes; } }
        public string text { get { return m_Result == null ? null : Encoding.UTF8.GetString(m_Result.bytes).TrimStart('\uFEFF'); } }
        public bool isDone { get { return m_Result != null && m_Result.done; } }
        public void Dispose() { }
    }

    public class DownloadHandlerBuffer : DownloadHandler { }

    public class UploadHandler : IDisposable
    {
        internal byte[] m_Data;
        public byte[] data { get { return m_Data; } }
        public string contentType { get; set; }
        public void Dispose() { }
    }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { m_Data = data; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET", kHttpVerbPOST = "POST", kHttpVerbPUT = "PUT", kHttpVerbDELETE = "DELETE", kHttpVerbHEAD = "HEAD";
        readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>();
        Http.Result m_Result;

        public UnityWebRequest() { }
        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }

        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler;
        }

        public string url { get; set; }
        public string method { get; set; } = "GET";
        /// <summary>
        /// Neither timeout nor chunkedTransfer reaches the request: every request keeps the
        /// client's fixed 30-second limit, where Unity applies this value with 0 meaning no limit.
        /// </summary>
        public int timeout { get; set; }
        public bool chunkedTransfer { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public bool isDone { get { return m_Result != null && m_Result.done; } }
        public bool isError { get { return isDone && m_Result.error != null && m_Result.code == 0; } }
        public bool isNetworkError { get { return isError; } }
        public bool isHttpError { get { return isDone && m_Result.code >= 400; } }
        public string error { get { return isDone ? m_Result.error : null; } }
        public long responseCode { get { return isDone ? m_Result.code : -1; } }
        public float downloadProgress { get { return isDone ? 1f : 0f; } }
        public float uploadProgress { get { return isDone ? 1f : 0f; } }
        public ulong downloadedBytes { get { return isDone ? (ulong)m_Result.bytes.Length : 0; } }

        public void SetRequestHeader(string name, string value) { m_Headers[name] = value; }
        public string GetRequestHeader(string name) { string v; return m_Headers.TryGetValue(name, out v) ? v : null; }
        public string GetResponseHeader(string name) { string v; return isDone && m_Result.headers.TryGetValue(name, out v) ? v : null; }
        public Dictionary<string, string> GetResponseHeaders() { return isDone ? m_Result.headers : null; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (uploadHandler != null && uploadHandler.contentType != null && !m_Headers.ContainsKey("Content-Type")) m_Headers["Content-Type"] = uploadHandler.contentType;
            m_Result = Http.Send(method, url, uploadHandler == null ? null : uploadHandler.m_Data, m_Headers);
            if (downloadHandler != null) downloadHandler.m_Result = m_Result;
            UnityWebRequestAsyncOperation op = new UnityWebRequestAsyncOperation { webRequest = this };
            Http.Result r = m_Result;
            op.m_Check = () => r.done;
            return op;
        }

        public AsyncOperation Send() { return SendWebRequest(); }
        /// <summary>
        /// Empty here, so the request runs on and still completes, unlike Unity, which aborts it.
        /// </summary>
        public void Abort() { }
        public void Dispose() { }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null); }
        public static UnityWebRequest Delete(string uri) { return new UnityWebRequest(uri, kHttpVerbDELETE, new DownloadHandlerBuffer(), null); }

        public static UnityWebRequest Post(string uri, string postData)
        {
            byte[] data = Encoding.UTF8.GetBytes(postData == null ? "" : postData);
            return new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(data) { contentType = "application/x-www-form-urlencoded" });
        }

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            return new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(formData.data) { contentType = "application/x-www-form-urlencoded" });
        }

        public static UnityWebRequest Put(string uri, string bodyData)
        {
            return new UnityWebRequest(uri, kHttpVerbPUT, new DownloadHandlerBuffer(), new UploadHandlerRaw(Encoding.UTF8.GetBytes(bodyData ?? "")));
        }

        public static UnityWebRequest Put(string uri, byte[] bodyData) { return new UnityWebRequest(uri, kHttpVerbPUT, new DownloadHandlerBuffer(), new UploadHandlerRaw(bodyData)); }
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
    }
}
