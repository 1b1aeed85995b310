/*
 * Time conversions shared by the mission timer and the offer, energy and present countdowns:
 * server time as a DateTime, unix milliseconds to a DateTime, and a remaining span as text.
 */
using System;
using Elravan.Common;

namespace MH
{
    public static class TimeUtils
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// The provider's server time; without a provider, the local UTC time.
        /// </summary>
        public static DateTime GetDotNetTime(TimeProvider timeProvider)
        {
            return timeProvider != null ? timeProvider.GetDotNetTime() : DateTime.UtcNow;
        }

        /// <summary>
        /// Unix time in milliseconds, as the shared logic stores it, to a UTC DateTime.
        /// </summary>
        public static DateTime ConvertFromUnixTimestamp(double timestamp)
        {
            return Epoch.AddMilliseconds(timestamp);
        }

        /// <summary>
        /// Milliseconds left as "hh:mm:ss", or "d.hh:mm:ss" from one day up; negative spans read
        /// as zero.
        /// </summary>
        public static string FormatRemainingTime(long milliseconds)
        {
            var span = TimeSpan.FromMilliseconds(Math.Max(0, milliseconds));
            if (span.Days > 0)
            {
                return string.Format("{0}.{1:D2}:{2:D2}:{3:D2}", span.Days, span.Hours, span.Minutes, span.Seconds);
            }
            return string.Format("{0:D2}:{1:D2}:{2:D2}", span.Hours, span.Minutes, span.Seconds);
        }

        public static string FormatRemainingTime(double milliseconds)
        {
            return FormatRemainingTime((long)milliseconds);
        }
    }
}
