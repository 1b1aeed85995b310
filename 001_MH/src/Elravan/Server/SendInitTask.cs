/*
 * Opens a game session: sends the player's credentials and the client version to the init
 * endpoint. The response holds sessionId, the server time, the player's state and any pending
 * services.
 */
using System.Collections.Generic;

namespace Elravan.Server
{
    public class SendInitTask : ProcessingTask
    {
        private readonly string _userId;
        private readonly string _authKey;
        private readonly string _clientVersion;

        public SendInitTask(string userId, string authKey, string clientVersion) : base(UrlType.Init, "init")
        {
            _userId = userId;
            _authKey = authKey;
            _clientVersion = clientVersion;
        }

        protected override void FillParams(Dictionary<string, object> parameters)
        {
            parameters["userId"] = _userId;
            parameters["authKey"] = _authKey;
            parameters["clientVersion"] = _clientVersion;
        }
    }
}
