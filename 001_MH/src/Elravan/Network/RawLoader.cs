/*
 * A request loader that keeps the answer as text, UTF-8 decoded, in RawData.
 */
using System.Text;
using Elravan.Network.WebRequestBridge;

namespace Elravan.Network
{
    public class RawLoader : RequestLoader
    {
        protected override bool ProcessResponse(WebRequestBase request)
        {
            RawData = Encoding.UTF8.GetString(request.Bytes);
            return true;
        }
    }
}
