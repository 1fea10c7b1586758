using System;

namespace Fencing
{
    /// <summary>
    /// Unix time (seconds since 1 January 1970, UTC) to and from DateTime.
    /// </summary>
    public static class TimeUtils
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static double ConvertToUnixTimestamp(DateTime date)
        {
            return (date - Epoch).TotalSeconds;
        }

        public static DateTime ConvertFromUnixTimestamp(double timestamp)
        {
            return Epoch.AddSeconds(timestamp);
        }
    }
}
