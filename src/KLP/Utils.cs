namespace KLP
{
    using System;

    internal class Utils
    {
        /// <summary>
        /// True once more than time milliseconds have passed since dateTime, using local time.
        /// </summary>
        public static bool IsExpiredMilliSecondsFromNow(DateTime dateTime, long time)
        {
            TimeSpan span = DateTime.Now.Subtract(dateTime);
            // One millisecond is 10,000 ticks of 100 ns, so time 1000 gives 10,000,000 ticks, one
            // second.
            TimeSpan span2 = new TimeSpan((((time * 10L) * 1000L)));
            return (span > span2);
        }
    }
}
