using System;

namespace Ralrarex.Common.Signals
{
    public interface IHaveSamplingInterval
    {
        /// <summary>
        /// Raised when SamplingInterval changes.
        /// </summary>
        event EventHandler<SamplingIntervalChangedEventArgs> SamplingIntervalChanged;

        /// <summary>
        /// Current sampling interval for this signal.
        /// </summary>
        TimeSpan SamplingInterval { get; }
    }
}
