/*
 * Rate-us dialog outcomes passed to the ShowRateUs callback.
 */
namespace Elravan.Native.Dialogs
{
    public enum RateUsResult
    {
        Now,
        Later,
        Never        
    }
}
