/*
 * Target platform kinds: Android, iOS, web, and a development build.
 */
namespace Evtedor.Configuration
{
    public enum PlatformType
    {
        Android,
        Develop,
        Ios,
        Web
    }
}
