/*
 * Looks at each server response before its request reports it, for instance to show a dialog the
 * server sent. ProcessAction gets the request and must end with ProcessDoneEvent: true lets the
 * request go on to Complete or Error, false stops it there. Responses arriving while one is being
 * processed wait their turn.
 */
using System;
using System.Collections.Generic;
using Elravan.Server;

namespace Server
{
    public abstract class ResponseHandler
    {
        private readonly Queue<KeyValuePair<HttpRequest, Action<bool>>> _waiting = new Queue<KeyValuePair<HttpRequest, Action<bool>>>();
        private Action<bool> _done;

        public void Process(HttpRequest request, Action<bool> done)
        {
            _waiting.Enqueue(new KeyValuePair<HttpRequest, Action<bool>>(request, done));
            if (_done == null)
            {
                Next();
            }
        }

        protected abstract void ProcessAction(HttpRequest request);

        protected void ProcessDoneEvent(bool continueProcessing)
        {
            var done = _done;
            _done = null;
            if (done != null)
            {
                done(continueProcessing);
            }
            if (_done == null && _waiting.Count > 0)
            {
                Next();
            }
        }

        private void Next()
        {
            var next = _waiting.Dequeue();
            _done = next.Value;
            ProcessAction(next.Key);
        }
    }
}
