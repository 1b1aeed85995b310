/*
 * Runs one web request to its end on the frame loop and reports it: Complete when the server
 * answered with a success status and ProcessResponse accepted the body, Error otherwise, with
 * ErrorCode telling why. A request that takes longer than its timeout is dropped as RequestTimeout;
 * a 503 answer is ServiceUnavailable, any other failed status InternalError, no answer at all
 * ConnectionError, and an empty body NullResponse.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Network.WebRequestBridge;

namespace Elravan.Network
{
    public abstract class RequestLoader
    {
        private WebRequestBase _request;
        private DateTime _deadline;

        public event Action<RequestLoader> Complete;
        public event Action<RequestLoader> Error;

        public WebRequestBase Request
        {
            get { return _request; }
        }

        public LoaderErrorCode ErrorCode { get; protected set; }

        public string ErrorMessage { get; protected set; }

        public int StatusCode { get; private set; }

        public string RawData { get; protected set; }

        public byte[] Bytes { get; private set; }

        public Dictionary<string, string> ResponseHeaders { get; private set; }

        public bool IsLoading
        {
            get { return _request != null; }
        }

        public void Load(WebRequestBase request)
        {
            _request = request;
            _deadline = request.Timeout > 0 ? DateTime.UtcNow.AddSeconds(request.Timeout) : DateTime.MaxValue;
            request.Start();
            UpdateProvider.Instance.AddTick(Poll);
        }

        /// <summary>
        /// Drops the request without a report.
        /// </summary>
        public void Stop()
        {
            Finish();
        }

        /// <summary>
        /// Takes the body of a successful answer; false rejects it, with ErrorCode set.
        /// </summary>
        protected abstract bool ProcessResponse(WebRequestBase request);

        private void Poll()
        {
            var request = _request;
            if (request == null)
            {
                return;
            }
            if (!request.IsDone)
            {
                if (DateTime.UtcNow > _deadline)
                {
                    Finish();
                    Fail(LoaderErrorCode.RequestTimeout, "Request timeout: " + request.Url);
                }
                return;
            }

            Finish();
            StatusCode = request.StatusCode;
            ResponseHeaders = request.ResponseHeaders;
            Bytes = request.Bytes;
            if (!string.IsNullOrEmpty(request.Error))
            {
                Fail(request.StatusCode == 0 ? LoaderErrorCode.ConnectionError :
                     request.StatusCode == 503 ? LoaderErrorCode.ServiceUnavailable : LoaderErrorCode.InternalError,
                     request.Error);
                return;
            }
            if (request.Bytes == null || request.Bytes.Length == 0)
            {
                Fail(LoaderErrorCode.NullResponse, "Empty response: " + request.Url);
                return;
            }
            if (!ProcessResponse(request))
            {
                Fail(ErrorCode, ErrorMessage);
                return;
            }
            if (Complete != null)
            {
                Complete(this);
            }
        }

        private void Finish()
        {
            UpdateProvider.Instance.RemoveTick(Poll);
            if (_request != null)
            {
                _request.Dispose();
                _request = null;
            }
        }

        private void Fail(LoaderErrorCode code, string message)
        {
            ErrorCode = code;
            ErrorMessage = message;
            if (Error != null)
            {
                Error(this);
            }
        }
    }
}
