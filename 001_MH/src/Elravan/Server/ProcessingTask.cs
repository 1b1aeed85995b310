/*
 * Base of the processing queue's tasks: Start sends an HttpRequest to the task's endpoint with
 * the parameters FillParams puts in, and its end becomes the task's Complete or Error.
 */
using System;
using System.Collections.Generic;

namespace Elravan.Server
{
    public abstract class ProcessingTask : IProcessingTask
    {
        private readonly UrlType _urlType;
        private readonly string _name;
        private HttpRequest _request;

        protected ProcessingTask(UrlType urlType, string name)
        {
            _urlType = urlType;
            _name = name;
        }

        public Action<IProcessingTask> Complete { get; set; }
        public Action<IProcessingTask> Error { get; set; }

        public int Priority { get; protected set; }

        public Dictionary<string, object> Response { get; private set; }

        public ServerResult Result { get; private set; }

        public void Start()
        {
            // Each Start builds a fresh request, so a restarted task sends again from scratch. The
            // method is always POST, so what FillParams adds goes out as the JSON body.
            _request = new HttpRequest(_urlType, _name, "POST");
            // The parameters have to be filled before _request.Start, because Start sends at once
            // and serializes Params then.
            FillParams(_request.Params);
            _request.Complete += OnRequestComplete;
            _request.Error += OnRequestError;
            _request.Start();
        }

        public void Stop()
        {
            if (_request != null)
            {
                // The handlers come off before Stop, so nothing from the dropped request can reach
                // Complete or Error.
                _request.Complete -= OnRequestComplete;
                _request.Error -= OnRequestError;
                _request.Stop();
                _request = null;
            }
        }

        protected abstract void FillParams(Dictionary<string, object> parameters);

        private void OnRequestComplete(HttpRequest request)
        {
            _request = null;
            // A successful answer whose body is not a JSON object still gives a non-null, empty
            // Response.
            Response = request.JsonBody ?? new Dictionary<string, object>();
            if (Complete != null)
            {
                Complete(this);
            }
        }

        private void OnRequestError(HttpRequest request)
        {
            _request = null;
            Response = request.JsonBody;
            // Result is the server's error when the response carried one. Otherwise, as after a
            // transfer that failed past its retries, it is UnknownError with the loader's error
            // code as its message; Response is then null.
            Result = request.Result ?? new ServerResult(ServerError.UnknownError, request.ErrorCode.ToString());
            if (Error != null)
            {
                Error(this);
            }
        }
    }
}
