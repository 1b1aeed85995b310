/*
 * Sends a batch of executed commands in the session; the response may carry services to apply.
 */
using System.Collections.Generic;

namespace Elravan.Server
{
    public class SendBatchTask : ProcessingTask
    {
        private readonly string _userId;
        private readonly string _authKey;
        private readonly string _sessionId;

        /// <summary>
        /// Items is the copy that SendBatch took of the queue's waiting items, so items added later
        /// go into the next batch, not this one.
        /// </summary>
        public SendBatchTask(string userId, string authKey, string sessionId, List<BatchItem> items) : base(UrlType.BatchDev1, "batch")
        {
            _userId = userId;
            _authKey = authKey;
            _sessionId = sessionId;
            Items = items;
        }

        public List<BatchItem> Items { get; private set; }

        protected override void FillParams(Dictionary<string, object> parameters)
        {
            parameters["userId"] = _userId;
            parameters["authKey"] = _authKey;
            parameters["sessionId"] = _sessionId;
            // The items serialize under their JsonName keys (id, time, name, args, hash, changes).
            // sessionId is whatever the queue held when SendBatch built this task.
            parameters["items"] = Items;
        }
    }
}
