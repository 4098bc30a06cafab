using System;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// An <see cref="ITimer"/> on a <see cref="System.Timers.Timer"/> that raises Elapsed each interval
    /// until it is stopped.
    /// </summary>
    public class Timer : ITimer
    {
        private readonly System.Timers.Timer _timer;

        public Timer(double intervalMs)
        {
            _timer = new System.Timers.Timer(intervalMs);
            _timer.Elapsed += (sender, args) => Elapsed?.Invoke(this, new ElapsedEventArgs(args.SignalTime));
        }

        public event EventHandler<ElapsedEventArgs> Elapsed;

        public double IntervalMs
        {
            get => _timer.Interval;
            set => _timer.Interval = value;
        }

        public bool IsEnabled => _timer.Enabled;

        public void Start()
        {
            _timer.Start();
        }

        public void Stop()
        {
            _timer.Stop();
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }
}
