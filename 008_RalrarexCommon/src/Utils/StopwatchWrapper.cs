using System;
using System.Diagnostics;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// An <see cref="IStopwatch"/> on a <see cref="Stopwatch"/>; it starts when created.
    /// </summary>
    public class StopwatchWrapper : IStopwatch
    {
        private readonly Stopwatch _stopwatch = Stopwatch.StartNew();

        public long ElapsedTicks => _stopwatch.ElapsedTicks;

        public long ElapsedMilliseconds => _stopwatch.ElapsedMilliseconds;

        public TimeSpan Elapsed => _stopwatch.Elapsed;

        public void Restart()
        {
            _stopwatch.Restart();
        }

        public void Stop()
        {
            _stopwatch.Stop();
        }
    }
}
