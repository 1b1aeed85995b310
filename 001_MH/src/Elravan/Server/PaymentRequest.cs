/*
 * Sends a store purchase to the server for checking: the session, the store receipt and the
 * additional parameters. The server's verdict is the request's Result: null when it accepted the
 * purchase, its error otherwise; both come through Complete.
 */
using System.Collections.Generic;

namespace Elravan.Server
{
    public class PaymentRequest : HttpRequest
    {
        public PaymentRequest(string sessionId, string receipt, Dictionary<string, string> additionalParams)
            : base(UrlType.Payments, "payment", "POST")
        {
            Params["sessionId"] = sessionId;
            Params["receipt"] = receipt;
            if (additionalParams != null)
            {
                foreach (var param in additionalParams)
                {
                    Params[param.Key] = param.Value;
                }
            }
        }

        protected override bool FailsOnServerError
        {
            get { return false; }
        }
    }
}
