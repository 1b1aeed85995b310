/*
 * The social platforms the game signs in with: the social network, the Android games service and
 * the iOS game center. The other names are the spellings the code also uses for them.
 */
namespace Elravan.Social
{
    public enum SocialPlatform
    {
        Null,
        Facebook,
        Google,
        IOS,

        FB = Facebook,
        FACEBOOK = Facebook,
        GooglePlus = Google,
        Gpg = Google,
        GameService = Google,
        GameCenter = IOS,
        GAME_CENTER = IOS
    }
}
