using System;

namespace Fencing
{
    /// <summary>
    /// How the screens write a span of time: hours, minutes and seconds, e.g. 1:05:09; a span of a
    /// day or more counts its hours on (26:00:00).
    /// </summary>
    public static class FormatTime
    {
        public static string Format(TimeSpan time)
        {
            return string.Format("{0}:{1:D2}:{2:D2}", (int)time.TotalHours, time.Minutes, time.Seconds);
        }
    }
}
