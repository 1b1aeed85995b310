/*
 * Lets a string key be localized in place: "ok_button".TryGet() is Locale.TryGet("ok_button").
 */
namespace Elravan.Locale
{
    public static class LocaleExtensions
    {
        public static string TryGet(this string key, params object[] args)
        {
            return Locale.TryGet(key, args);
        }
    }
}
