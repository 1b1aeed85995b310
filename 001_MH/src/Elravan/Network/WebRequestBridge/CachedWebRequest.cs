/*
 * A GET answered from the web cache when the factory holds the URL's body, and otherwise sent
 * over the network, its successful answer stored in the cache for the next time.
 */
namespace Elravan.Network.WebRequestBridge
{
    public class CachedWebRequest : WebRequestBase
    {
        /// <summary>
        /// Holds the cache both ways: Start reads it, and IsDone writes a successful answer into
        /// it.
        /// </summary>
        private readonly WebRequestFactory _factory;
        /// <summary>
        /// Stays null after a cache hit, which IsDone reads as finished at once.
        /// </summary>
        private WebRequestBase _request;
        private bool _stored;

        public CachedWebRequest(WebRequestFactory factory, string url) : base(url, null)
        {
            _factory = factory;
        }

        /// <summary>
        /// The inner request's results are copied only when this getter is read, so nothing appears
        /// until a caller polls it. RequestLoader.Poll does this every frame.
        /// </summary>
        public override bool IsDone
        {
            get
            {
                if (_request == null)
                {
                    return true;
                }
                if (!_request.IsDone)
                {
                    return false;
                }
                // _stored makes the copy and the cache write happen once, however often IsDone is
                // read afterwards.
                if (!_stored)
                {
                    _stored = true;
                    StatusCode = _request.StatusCode;
                    Error = _request.Error;
                    Bytes = _request.Bytes;
                    ResponseHeaders = _request.ResponseHeaders;
                    // Caches only answers with no Error and a non-empty body. So a non-2xx status,
                    // a failure or an empty 2xx body is never stored.
                    if (string.IsNullOrEmpty(Error) && Bytes != null && Bytes.Length > 0)
                    {
                        _factory.StoreCachedItem(Url, Bytes);
                    }
                }
                return true;
            }
        }

        public override void Start()
        {
            // A hit answers as status 200 with empty headers and sends nothing. Timeout and
            // Headers are then unused.
            byte[] cached = _factory.GetCachedItem(Url);
            if (cached != null)
            {
                StatusCode = 200;
                Bytes = cached;
                ResponseHeaders = new System.Collections.Generic.Dictionary<string, string>();
                return;
            }
            _request = _factory.CreateWebRequest(Url);
            // Timeout and headers are copied before the inner Start, because the inner request
            // reads them only there.
            _request.Timeout = Timeout;
            foreach (var header in Headers)
            {
                _request.Headers[header.Key] = header.Value;
            }
            _request.Start();
        }

        /// <summary>
        /// After a cache hit there is no inner request, so Dispose does nothing.
        /// </summary>
        public override void Dispose()
        {
            if (_request != null)
            {
                _request.Dispose();
            }
        }
    }
}
