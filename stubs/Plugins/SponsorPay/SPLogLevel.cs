/*
 * Stands in for the SponsorPay (Fyber) rewarded-video plugin (SponsorPay.SPLogLevel).
 */
namespace SponsorPay
{
    public enum SPLogLevel
    {
        Verbose,
        Debug,
        Info,
        Warning,
        Error
    }
}
