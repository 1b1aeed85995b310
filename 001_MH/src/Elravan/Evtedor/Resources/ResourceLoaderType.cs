/*
 * Where the game's bundles come from: shipped with the game, from the CDN with a local copy kept,
 * or from the CDN every time.
 */
namespace Elravan.Evtedor.Resources
{
    public enum ResourceLoaderType
    {
        Local,
        Cdn,
        Remote
    }
}
