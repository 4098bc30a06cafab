/*
 * Produces a random walk of doubles on a timer, raising a sample on about one tick in five. X is
 * stopwatch seconds since sampling first began.
 */
using System;
using System.Diagnostics;
using System.Timers;
using Timer = System.Timers.Timer;

namespace Ralrarex.Common.Sampling
{
    public class RandomSampleSource : SampleSourceBase<double, double>
    {
        private double _lastValue;
        private readonly Random _rand;

        private readonly Stopwatch _stopWatch;

        private readonly Timer _timer;

        public RandomSampleSource(bool startSampling = true, double intervalMs = 50)
            : base("Unnamed")
        {
            _stopWatch = new Stopwatch();
            _rand = new Random();
            _lastValue = 0.0;

            _timer = new Timer();
            _timer.Elapsed += OnTimedEvent;
            _timer.Interval = intervalMs;

            if (startSampling)
            {
                StartSampling();
            }
        }

        public void StartSampling()
        {
            _stopWatch.Start();
            _timer.Enabled = true;
        }

        /// <summary>
        /// Only the timer stops; the stopwatch keeps running, so X after a restart includes the
        /// paused time.
        /// </summary>
        public void StopSampling()
        {
            _timer.Enabled = false;
        }

        private void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            _timer.Stop();

            // Next(0, 5) returns 0 to 4, so one tick in five on average emits; at the default 50
            // ms that is about one sample per 250 ms.
            if (_rand.Next(0, 5) == 0)
            {
                // Subtracting from 1 moves NextDouble's [0, 1) range to (0, 1], so Log(u1) stays
                // finite; the Box–Muller step turns u1 and u2 into a standard normal value.
                double u1 = 1.0 - _rand.NextDouble();
                double u2 = 1.0 - _rand.NextDouble();
                double randStdNormal = Math.Sqrt(-2.0 * Math.Log(u1)) * Math.Sin(2.0 * Math.PI * u2);
                double mean = _lastValue;
                double stdDev = 1.0;
                // The mean is the last value, so the new value is last plus noise; last 3 gives
                // about 3.
                double value = mean + (stdDev * randStdNormal);

                // _lastValue is carried forward, so each draw is centred on the previous one.
                _lastValue = value;

                RaiseSamplesChanged(new SamplesChangedEventArgs<double, double>(_stopWatch.ElapsedMilliseconds * 0.001, value));
            }

            _timer.Start();
        }
    }
}
