/*
 * What HTTP requests take from the settings: each endpoint's URL, the client's platform and
 * language sent with every request, and the retries of a failed request: MaxRetries of them, the
 * i-th after GetRetryDelay(i) seconds.
 */
namespace Elravan.Server
{
    public interface IHttpRequestHelper
    {
        string GetUrl(UrlType urlType);

        string Platform { get; }

        string Lang { get; }

        int MaxRetries { get; }

        float GetRetryDelay(int retry);
    }
}
