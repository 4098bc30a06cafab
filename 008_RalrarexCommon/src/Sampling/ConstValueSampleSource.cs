/*
 * Emits the same value on each timer tick, with X as seconds since construction; timing starts in
 * the constructor, so early ticks reach no handler.
 */
using System.Diagnostics;
using System.Timers;
using Timer = System.Timers.Timer;

namespace Ralrarex.Common.Sampling
{
    public class ConstValueSampleSource<Ty> : SampleSourceBase<double, Ty>
    {
        private readonly Ty _value;

        private readonly Stopwatch _stopWatch = new Stopwatch();

        private readonly Timer _timer = new Timer();

        public ConstValueSampleSource(Ty value, double intervalMs = 50)
            : base("Unnamed")
        {
            _value = value;

            _timer.Elapsed += OnTimedEvent;
            _timer.Interval = intervalMs;

            _stopWatch.Start();
            _timer.Enabled = true;
        }

        private void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            // Stopping during the raise keeps ticks from overlapping; X is elapsed milliseconds
            // times 0.001, so 1250 ms gives 1.25.
            _timer.Stop();
            RaiseSamplesChanged(new SamplesChangedEventArgs<double, Ty>(_stopWatch.ElapsedMilliseconds * 0.001, _value));
            _timer.Start();
        }
    }
}
