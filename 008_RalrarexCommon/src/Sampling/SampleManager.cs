/*
 * Holds a process-wide start timestamp, set on first use of the class and reset by Start;
 * GetElapsedSeconds subtracts it from the current TimeEx timestamp.
 */
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.Sampling
{
    public static class SampleManager
    {
        static SampleManager()
        {
            Start();
        }

        public static double StartTimeSeconds { get; private set; }

        public static void Start()
        {
            StartTimeSeconds = TimeEx.GetTimeStampSeconds();
        }

        public static double GetElapsedSeconds()
        {
            return (TimeEx.GetTimeStampSeconds() - StartTimeSeconds);
        }
    }
}
