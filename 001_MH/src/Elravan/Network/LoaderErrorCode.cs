/*
 * Why a request loader failed.
 */
namespace Elravan.Network
{
    public enum LoaderErrorCode
    {
        /// <summary>
        /// The default value, so any ErrorCode never set reads as InternalError.
        /// </summary>
        InternalError,
        ConnectionError,
        RequestTimeout,
        ServiceUnavailable,
        /// <summary>
        /// Set when a finished request has no body or a zero-length one.
        /// </summary>
        NullResponse,
        ParseResponsesError,
        PromoError
    }
}
