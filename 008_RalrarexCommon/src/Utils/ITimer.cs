/*
 * Disposable timer abstraction with an interval in milliseconds, an enabled flag, Start, Stop and
 * a System.Timers Elapsed event.
 */
using System;
using System.Timers;

namespace Ralrarex.Common.Utils
{
    public interface ITimer : IDisposable
    {
        event EventHandler<ElapsedEventArgs> Elapsed;
        double IntervalMs { get; set; }
        bool IsEnabled { get; }
        void Start();
        void Stop();
    }
}
