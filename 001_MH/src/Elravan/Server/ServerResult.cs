/*
 * The error a server response reported: {"error": {"code": "<ServerError name>", "message": ".."}}.
 * A code that names no ServerError reads as UnknownError.
 */
using System;
using System.Collections.Generic;

namespace Elravan.Server
{
    public class ServerResult
    {
        public ServerResult(ServerError error, string message)
        {
            Error = error;
            Message = message;
        }

        public ServerError Error { get; private set; }

        public string Message { get; private set; }

        /// <summary>
        /// The error of a response body, or null when it reports none.
        /// </summary>
        public static ServerResult FromResponse(Dictionary<string, object> body)
        {
            object value;
            if (body == null || !body.TryGetValue("error", out value) || value == null)
            {
                return null;
            }
            var error = value as Dictionary<string, object>;
            string code = error != null ? error.ContainsKey("code") ? Convert.ToString(error["code"]) : null : Convert.ToString(value);
            string message = error != null && error.ContainsKey("message") ? Convert.ToString(error["message"]) : null;
            ServerError kind;
            if (code == null || !Enum.TryParse(code, out kind) || !Enum.IsDefined(typeof(ServerError), kind))
            {
                kind = ServerError.UnknownError;
            }
            return new ServerResult(kind, message);
        }

        public override string ToString()
        {
            return Error + (Message != null ? ": " + Message : string.Empty);
        }
    }
}
