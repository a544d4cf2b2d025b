/*
 * True only when more than time milliseconds have passed since dateTime by the local clock; an
 * equal span is not expired.
 */
namespace KLP
{
    using System;

    internal class Utils
    {
        public static bool IsExpiredMilliSecondsFromNow(DateTime dateTime, long time)
        {
            TimeSpan span = DateTime.Now.Subtract(dateTime);
            TimeSpan limit = new TimeSpan(time * TimeSpan.TicksPerMillisecond);
            return (span > limit);
        }
    }
}
