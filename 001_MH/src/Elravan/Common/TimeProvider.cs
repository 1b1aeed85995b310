/*
 * Server time in milliseconds since the Unix epoch. Until Sync is called it follows the device
 * clock; Sync stores the difference between the given server time and the device clock, and every
 * later reading adds it, so the clock keeps running at the device's pace from the server's value.
 */
using System;

namespace Elravan.Common
{
    public class TimeProvider
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private long _offset;

        public void Sync(long serverTime)
        {
            _offset = serverTime - GetLocalTime();
        }

        public long GetTime()
        {
            return GetLocalTime() + _offset;
        }

        /// <summary>
        /// The server time as a UTC DateTime.
        /// </summary>
        public DateTime GetDotNetTime()
        {
            return Epoch.AddMilliseconds(GetTime());
        }

        protected virtual long GetLocalTime()
        {
            return (long)(DateTime.UtcNow - Epoch).TotalMilliseconds;
        }
    }
}
