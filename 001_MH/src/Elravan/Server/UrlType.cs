/*
 * The endpoints of the game server and the CDN, each with its own URL in the request helper's
 * table. Lang, Config and Content are other names of the locale, definitions and CDN entries.
 */
namespace Elravan.Server
{
    public enum UrlType
    {
        BatchDev1,
        Cdn,
        Init,
        Register,
        CreateLink,
        CheckLink,
        GetLinks,
        PlayerInfo,
        PrivateInfo,
        Rating,
        Manifest,
        Assets,
        Defs,
        Locale,
        Status,
        Switch,
        Update,
        Payments,
        LinkUsers,
        GetReplay,

        Lang = Locale,
        Config = Defs,
        Content = Cdn
    }
}
