/*
 * The code under which the game server keeps an account's link to a social platform: "fb", "gp"
 * and "gc"; null for no platform.
 */
namespace Elravan.Social
{
    public static class LinkCodes
    {
        public const string Facebook = "fb";
        public const string Google = "gp";
        public const string GameCenter = "gc";

        public static string Get(SocialPlatform platform)
        {
            switch (platform)
            {
                case SocialPlatform.Facebook:
                    return Facebook;
                case SocialPlatform.Google:
                    return Google;
                case SocialPlatform.IOS:
                    return GameCenter;
                default:
                    return null;
            }
        }
    }
}
