/*
 * A web request sent through the platform's own HTTP stack (.NET HttpClient here) in the
 * background; the frame loop reads IsDone, so callers see the answer on the main thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Elravan.Network.WebRequestBridge
{
    public class NativeWebRequest : WebRequestBase
    {
        /// <summary>
        /// One client is shared by every request. GetClient rebuilds it when the proxy settings it
        /// was built with (_clientProxy, _clientUseProxy) no longer match the factory's.
        /// </summary>
        private static HttpClient _client;
        private static string _clientProxy;
        private static bool _clientUseProxy;

        private readonly CancellationTokenSource _cancel = new CancellationTokenSource();
        /// <summary>
        /// Written on a thread-pool thread and read by the frame loop. Send sets it last, so once
        /// IsDone is true the result fields are already written.
        /// </summary>
        private volatile bool _done;

        public NativeWebRequest(string url, byte[] postData) : base(url, postData)
        {
        }

        public override bool IsDone
        {
            get { return _done; }
        }

        public override void Start()
        {
            // A request with PostData is a POST whose body is sent as application/json. Without
            // PostData it is a GET.
            var message = new HttpRequestMessage(PostData != null ? System.Net.Http.HttpMethod.Post : System.Net.Http.HttpMethod.Get, Url);
            if (PostData != null)
            {
                message.Content = new ByteArrayContent(PostData);
                message.Content.Headers.TryAddWithoutValidation("Content-Type", "application/json");
            }
            foreach (var header in Headers)
            {
                // The result of TryAddWithoutValidation is ignored, so a header that cannot be
                // added is dropped silently.
                message.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }
            // Start returns at once. Send runs in the background and ends by setting _done.
            Task.Run(() => Send(message));
        }

        public override void Dispose()
        {
            // Cancelling makes a pending SendAsync or body read throw. The catch then reports
            // status 0 and sets _done.
            _cancel.Cancel();
        }

        private async Task Send(HttpRequestMessage message)
        {
            try
            {
                using (var response = await GetClient().SendAsync(message, _cancel.Token))
                {
                    var headers = new Dictionary<string, string>();
                    // Response and content headers are merged into one dictionary. Several values
                    // of one header are joined with commas, and a later key overwrites an earlier
                    // one.
                    foreach (var header in response.Headers.Concat(response.Content.Headers))
                    {
                        headers[header.Key] = string.Join(",", header.Value);
                    }
                    // The body is read for failed statuses too, so an error answer keeps its body
                    // in Bytes.
                    Bytes = await response.Content.ReadAsByteArrayAsync();
                    ResponseHeaders = headers;
                    StatusCode = (int)response.StatusCode;
                    if (!response.IsSuccessStatusCode)
                    {
                        // For example, a 503 with reason phrase "Service Unavailable" gives Error
                        // "503 Service Unavailable". RequestLoader maps that status to
                        // ServiceUnavailable.
                        Error = StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, including cancellation, is reported as status 0, which
                // RequestLoader maps to ConnectionError.
                StatusCode = 0;
                Error = e.Message;
            }
            _done = true;
        }

        private static HttpClient GetClient()
        {
            // The lock stops two background sends from building clients at the same time.
            lock (typeof(NativeWebRequest))
            {
                if (_client == null || _clientProxy != WebRequestFactory.ProxiUrl || _clientUseProxy != WebRequestFactory.UseProxy)
                {
                    var handler = new HttpClientHandler { UseProxy = WebRequestFactory.UseProxy };
                    // A proxy is set only when UseProxy is on and ProxiUrl is not empty. With
                    // UseProxy on and no URL, the handler uses the system's default proxy.
                    if (WebRequestFactory.UseProxy && !string.IsNullOrEmpty(WebRequestFactory.ProxiUrl))
                    {
                        handler.Proxy = new WebProxy(WebRequestFactory.ProxiUrl);
                    }
                    // HttpClient's own timeout is turned off. RequestLoader enforces Timeout with
                    // its deadline and then disposes the request, which cancels the send.
                    _client = new HttpClient(handler) { Timeout = System.Threading.Timeout.InfiniteTimeSpan };
                    _clientProxy = WebRequestFactory.ProxiUrl;
                    _clientUseProxy = WebRequestFactory.UseProxy;
                }
                return _client;
            }
        }
    }
}
