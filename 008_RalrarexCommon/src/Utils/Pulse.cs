/*
 * Calls an action repeatedly at a set interval, using a System.Timers.Timer that Start creates and
 * Stop or Dispose throws away. On each tick the timer is disabled while the action runs and
 * enabled again afterwards, unless Stop ran in the meantime. Paused skips the action but leaves
 * the timer ticking.
 */
using System;
using System.Timers;
using Timer = System.Timers.Timer;

namespace Ralrarex.Common.Utils
{
    public class Pulse : IDisposable
    {
        private readonly Action<DateTime> _dateTimeAction;

        private readonly Action _action;
        private double _ms = 1000;
        private System.Timers.Timer _timer;

        /// <summary>
        /// Each constructor sets only one of the two actions; the date-time action receives the
        /// tick's SignalTime.
        /// </summary>
        public Pulse(double ms, Action<DateTime> dateTimeAction)
        {
            _ms = ms;
            _dateTimeAction = dateTimeAction;
        }

        public Pulse(double ms, Action action)
        {
            _ms = ms;
            _action = action;
        }

        public bool IsStarted => _timer != null;

        public bool Paused { get; set; }

        public void Dispose()
        {
            DisposeTimer();
        }

        /// <summary>
        /// Restarts with the new interval only if the pulse was running; otherwise the interval is
        /// just stored for the next Start.
        /// </summary>
        public void ChangeInterval(double ms)
        {
            var isStarted = IsStarted;
            Stop();
            _ms = ms;
            if (isStarted)
                Start();
        }

        public void Start()
        {
            DisposeTimer();
            // An interval of zero or less leaves the pulse stopped, so IsStarted stays false.
            if (_ms > 0)
            {
                _timer = new System.Timers.Timer(_ms);
                _timer.Elapsed += TimerOnElapsed;
                _timer.Enabled = true;
                _timer.Start();
            }
        }

        public void Stop()
        {
            DisposeTimer();
        }

        private void DisposeTimer()
        {
            if (_timer == null) return;
            _timer.Enabled = false;
            _timer.Stop();
            _timer.Dispose();
            _timer = null;
        }

        private void TimerOnElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (_timer == null) return;

            _timer.Enabled = false;
            if (!Paused)
            {
                _dateTimeAction?.Invoke(e.SignalTime);
                _action?.Invoke();
            }

            // A Stop during the action sets the field to null, and this check keeps the discarded
            // timer from being enabled again.
            if (_timer != null)
                _timer.Enabled = true;
        }
    }
}
