/*
 * Asks the server for its status: version, params, routes and strings.
 */
namespace Elravan.Server
{
    public class StatusRequest : HttpRequest
    {
        public StatusRequest() : base(UrlType.Status, "status", "GET")
        {
        }
    }
}
