/*
 * A source of localized strings.
 */
namespace Elravan.Utils
{
    public interface ILocale
    {
        string TryGet(string key, params object[] args);
    }
}
