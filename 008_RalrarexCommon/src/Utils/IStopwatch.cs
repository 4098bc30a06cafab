/*
 * Stopwatch abstraction that exposes elapsed ticks, milliseconds and TimeSpan, with Restart and
 * Stop.
 */
using System;

namespace Ralrarex.Common.Utils
{
    public interface IStopwatch
    {
        long ElapsedTicks { get; }
        long ElapsedMilliseconds { get; }
        TimeSpan Elapsed { get; }
        void Restart();
        void Stop();
    }
}
