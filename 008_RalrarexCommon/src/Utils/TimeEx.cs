using System;
using System.Diagnostics;

namespace Ralrarex.Common.Utils
{
    public static class TimeEx
    {
        /// <summary>
        /// A monotonic time stamp in seconds, for measuring elapsed time.
        /// </summary>
        public static double GetTimeStampSeconds()
        {
            return Stopwatch.GetTimestamp() / (double)Stopwatch.Frequency;
        }

        public static bool IsToday(DateTime dateTime, DateTime referenceTime)
        {
            return dateTime.Date == referenceTime.Date;
        }

        public static bool IsYesterday(DateTime dateTime, DateTime referenceTime)
        {
            return dateTime.Date == referenceTime.Date.AddDays(-1);
        }
    }
}
