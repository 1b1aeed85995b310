/*
 * One HTTP request as the loaders see it: a GET, or a POST when it has a body. Start sends it;
 * IsDone turns true once the answer (or the failure) is in, and from then on StatusCode, Error,
 * Bytes and ResponseHeaders describe it. Error is null for a 2xx answer; StatusCode is 0 when no
 * answer came at all. Timeout is in seconds, 0 for none.
 */
using System;
using System.Collections.Generic;

namespace Elravan.Network.WebRequestBridge
{
    public abstract class WebRequestBase : IDisposable
    {
        protected WebRequestBase(string url, byte[] postData)
        {
            Url = url;
            PostData = postData;
            Headers = new Dictionary<string, string>();
        }

        public string Url { get; private set; }

        public byte[] PostData { get; private set; }

        public Dictionary<string, string> Headers { get; private set; }

        public float Timeout { get; set; }

        public abstract bool IsDone { get; }

        public int StatusCode { get; protected set; }

        public string Error { get; protected set; }

        public byte[] Bytes { get; protected set; }

        public Dictionary<string, string> ResponseHeaders { get; protected set; }

        public abstract void Start();

        public virtual void Dispose()
        {
        }
    }
}
