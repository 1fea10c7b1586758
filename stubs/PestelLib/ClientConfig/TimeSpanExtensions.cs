// Replacement of the maker's framework (PestelLib.ClientConfig): the text form of a time span that the
// screens show as a countdown, e.g. "2d 03:04:05", or "03:04:05" under a day.
using System;

namespace PestelLib.ClientConfig
{
    public static class TimeSpanExtensions
    {
        public static string ToDaysPrettyString(this TimeSpan span)
        {
            string time = string.Format("{0:00}:{1:00}:{2:00}", span.Hours, span.Minutes, span.Seconds);
            return span.Days > 0 ? span.Days + "d " + time : time;
        }
    }
}
