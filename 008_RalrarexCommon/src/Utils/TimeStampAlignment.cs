using System;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// Time stamps of process data that a master streams once a master cycle. The packets of several
    /// cycles may arrive together, so each packet is stamped one cycle after the one before, as long
    /// as that stays within <see cref="MaximumDrift"/> of the time the stopwatch has measured since
    /// the first packet; lost or sparser packets set the stamp back to the measured time.
    /// </summary>
    public class TimeStampAlignment
    {
        public static readonly TimeSpan MaximumDrift = TimeSpan.FromMilliseconds(100);

        private readonly TimeSpan _cycleTime;
        private readonly IStopwatch _stopwatch;
        private DateTime? _start;
        private DateTime _timeStamp;

        public TimeStampAlignment(TimeSpan cycleTime, IStopwatch stopwatch)
        {
            _cycleTime = cycleTime;
            _stopwatch = stopwatch;
        }

        /// <summary>
        /// The time stamp of a packet received at <paramref name="now"/>.
        /// </summary>
        public DateTime UpdateTimeStamp(DateTime now)
        {
            if (_start == null)
            {
                _start = now;
                _timeStamp = now;
                _stopwatch.Restart();
                return now;
            }

            var next = _timeStamp + _cycleTime;
            var measured = _start.Value + _stopwatch.Elapsed;
            _timeStamp = (next - measured).Duration() > MaximumDrift ? measured : next;
            return _timeStamp;
        }
    }
}
