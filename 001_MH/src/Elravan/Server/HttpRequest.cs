/*
 * One call to the game server or the CDN. The URL comes from the request helper's table for the
 * UrlType, with the client's platform and language (and the version, when one is given) added as
 * query parameters. A POST sends the request's parameters as a JSON object; a GET sends them in
 * the query. A request made with a version is answered from the web cache when it holds that URL.
 *
 * A failed transfer is tried again after the helper's retry delays, up to its MaxRetries, and
 * then raises Error with the loader's ErrorCode. A response whose JSON carries an error
 * ({"error": {"code", "message"}}) keeps it in Result and raises Error as well, unless the
 * request takes server errors as answers (PaymentRequest). Before Complete or Error, a response
 * goes through the response handler, if one is set, which may show the server's dialog; the
 * handler may also stop the processing, and then neither event fires.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Elravan.Common;
using Elravan.Network;
using Elravan.Network.WebRequestBridge;
using JsonFx.Json;
using UnityEngine;

namespace Elravan.Server
{
    public class HttpRequest
    {
        private static IHttpRequestHelper _helper;
        private static global::Server.ResponseHandler _handler;

        private readonly bool _cached;
        private readonly int _version;
        private RawLoader _loader;
        private bool _stopped;
        private bool _jsonParsed;
        private Dictionary<string, object> _jsonBody;

        public event Action<HttpRequest> Complete;
        public event Action<HttpRequest> Error;

        public HttpRequest(UrlType urlType, string name, string method)
        {
            UrlType = urlType;
            Name = name;
            Method = method;
            Params = new Dictionary<string, object>();
        }

        public HttpRequest(UrlType urlType, string name, string method, int version) : this(urlType, name, method)
        {
            _version = version;
            _cached = true;
        }

        public static void SetHelper(IHttpRequestHelper helper)
        {
            _helper = helper;
        }

        public static void SetHandler(global::Server.ResponseHandler handler)
        {
            _handler = handler;
        }

        public UrlType UrlType { get; private set; }

        public string Name { get; private set; }

        public string Method { get; private set; }

        /// <summary>
        /// What the request sends: the JSON body of a POST, the query of a GET.
        /// </summary>
        public Dictionary<string, object> Params { get; private set; }

        /// <summary>
        /// Transfers tried so far.
        /// </summary>
        public int Attempts { get; private set; }

        public string Url { get; private set; }

        public string ResponseBody { get; private set; }

        public Dictionary<string, string> ResponseHeaders { get; private set; }

        public LoaderErrorCode ErrorCode { get; private set; }

        public ServerResult Result { get; private set; }

        /// <summary>
        /// The response as a JSON object, or null when the body is not one.
        /// </summary>
        public Dictionary<string, object> JsonBody
        {
            get
            {
                if (!_jsonParsed)
                {
                    _jsonParsed = true;
                    _jsonBody = ParseJson(ResponseBody);
                }
                return _jsonBody;
            }
        }

        public virtual void Start()
        {
            _stopped = false;
            Attempts = 0;
            Url = BuildUrl();
            Send();
        }

        public void Stop()
        {
            _stopped = true;
            UpdateProvider.Instance.CancelSchedule(Send);
            if (_loader != null)
            {
                _loader.Stop();
                _loader = null;
            }
        }

        /// <summary>
        /// Reads the request's own data out of a successful response; false rejects the response
        /// as unreadable.
        /// </summary>
        protected virtual bool ParseResponse()
        {
            return true;
        }

        /// <summary>
        /// Whether a server error in the response fails the request.
        /// </summary>
        protected virtual bool FailsOnServerError
        {
            get { return true; }
        }

        private void Send()
        {
            if (_stopped)
            {
                return;
            }
            Attempts++;
            WebRequestBase request;
            bool post = string.Equals(Method, "POST", StringComparison.OrdinalIgnoreCase);
            if (post)
            {
                request = WebRequestFactory.Instance.CreateWebRequest(Url, Encoding.UTF8.GetBytes(JsonWriter.Serialize(Params)));
            }
            else if (_cached)
            {
                request = WebRequestFactory.Instance.CreateCachedWebRequest(Url);
            }
            else
            {
                request = WebRequestFactory.Instance.CreateWebRequest(Url);
            }
            _loader = new RawLoader();
            _loader.Complete += OnLoaded;
            _loader.Error += OnLoadError;
            _loader.Load(request);
        }

        private void OnLoaded(RequestLoader loader)
        {
            _loader = null;
            ResponseBody = loader.RawData;
            ResponseHeaders = loader.ResponseHeaders;
            _jsonParsed = false;
            Result = ServerResult.FromResponse(JsonBody);
            bool failed = Result != null && FailsOnServerError;
            if (failed)
            {
                ErrorCode = LoaderErrorCode.InternalError;
                Debug.LogWarning("Server error on " + Name + ": " + Result);
            }
            else if (!ParseResponse())
            {
                failed = true;
                ErrorCode = LoaderErrorCode.ParseResponsesError;
                Debug.LogWarning("Can't parse response of " + Name + ": " + ResponseBody);
            }
            Handle(failed);
        }

        private void OnLoadError(RequestLoader loader)
        {
            _loader = null;
            ErrorCode = loader.ErrorCode;
            ResponseBody = null;
            ResponseHeaders = loader.ResponseHeaders;
            Debug.LogWarning("Request " + Name + " failed (" + loader.ErrorCode + ", attempt " + Attempts + "): " + loader.ErrorMessage);
            int retry = Attempts - 1;
            if (_helper != null && retry < _helper.MaxRetries)
            {
                UpdateProvider.Instance.Schedule(_helper.GetRetryDelay(retry), Send);
                return;
            }
            Raise(Error);
        }

        private void Handle(bool failed)
        {
            if (_handler == null)
            {
                Raise(failed ? Error : Complete);
                return;
            }
            _handler.Process(this, proceed =>
            {
                if (proceed)
                {
                    Raise(failed ? Error : Complete);
                }
            });
        }

        private void Raise(Action<HttpRequest> handler)
        {
            if (!_stopped && handler != null)
            {
                handler(this);
            }
        }

        private string BuildUrl()
        {
            string url = _helper != null ? _helper.GetUrl(UrlType) : null;
            var query = new StringBuilder();
            if (_helper != null)
            {
                AppendQuery(query, "platform", _helper.Platform);
                AppendQuery(query, "lang", _helper.Lang);
            }
            if (_cached)
            {
                AppendQuery(query, "version", _version.ToString());
            }
            if (!string.Equals(Method, "POST", StringComparison.OrdinalIgnoreCase))
            {
                foreach (var param in Params)
                {
                    AppendQuery(query, param.Key, param.Value is string ? (string)param.Value : JsonWriter.Serialize(param.Value));
                }
            }
            if (query.Length == 0)
            {
                return url;
            }
            return url + (url != null && url.Contains("?") ? "&" : "?") + query;
        }

        private static void AppendQuery(StringBuilder query, string key, string value)
        {
            if (value == null)
            {
                return;
            }
            if (query.Length > 0)
            {
                query.Append('&');
            }
            query.Append(Uri.EscapeDataString(key)).Append('=').Append(Uri.EscapeDataString(value));
        }

        private static Dictionary<string, object> ParseJson(string body)
        {
            if (string.IsNullOrEmpty(body) || body.TrimStart().Length == 0 || body.TrimStart()[0] != '{')
            {
                return null;
            }
            try
            {
                return JsonReader.Deserialize(body) as Dictionary<string, object>;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
