/*
 * Event data that holds only the new sampling interval, fixed when it is constructed and read
 * through SamplingInterval.
 */
using System;

namespace Ralrarex.Common.Signals
{
    /// <summary>
    /// Carries the new sampling interval.
    /// </summary>
    public class SamplingIntervalChangedEventArgs : EventArgs
    {
        public SamplingIntervalChangedEventArgs(TimeSpan samplingInterval)
        {
            SamplingInterval = samplingInterval;
        }

        public TimeSpan SamplingInterval { get; }
    }
}
