/*
 * Reads one player's own info (as T, from the response's privateInfo) with that player's
 * credentials.
 */
using System.Collections.Generic;
using JsonFx.Json;

namespace Elravan.Server
{
    public class PrivateInfoRequest<T> : HttpRequest where T : class
    {
        /// <summary>
        /// Both credentials go in the JSON body, since the request is a POST; only platform and
        /// lang reach the query.
        /// </summary>
        public PrivateInfoRequest(string userId, string authKey) : base(UrlType.PrivateInfo, "privateInfo", "POST")
        {
            Params["userId"] = userId;
            Params["authKey"] = authKey;
        }

        public T PrivateInfo { get; private set; }

        protected override bool ParseResponse()
        {
            object info;
            // This runs only for a response without a server error; when privateInfo is missing or
            // coerces to null, it returns false, so the request ends in Error with
            // ParseResponsesError.
            if (JsonBody == null || !JsonBody.TryGetValue("privateInfo", out info))
            {
                return false;
            }
            PrivateInfo = JsonReader.CoerceType<T>(info);
            return PrivateInfo != null;
        }
    }
}
