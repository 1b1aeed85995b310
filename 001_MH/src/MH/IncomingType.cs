/*
 * String keys for looking up a friend's incoming gifts, wishes and help requests.
 */
namespace MH
{
    /// <summary>
    /// Incoming constants
    /// </summary>
    public class IncomingType
    {
        public const string Gift = "Gift";

        public const string Wish = "Wish";

        public const string RequestHelp = "RequestHelp";
    }
}
