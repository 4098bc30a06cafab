using System.Collections.Generic;

namespace Ralrarex.Common.PluginInterfaces.IoLinkMaster
{
    /// <summary>
    /// Tells a master's polling loop which ports' process data are due. Each port is read at its own
    /// polling rate, the time in milliseconds between two reads; a port never initialized is never
    /// due.
    /// </summary>
    public class PollingCoordinator
    {
        private readonly object _lock = new object();
        private readonly Dictionary<int, long> _intervals = new Dictionary<int, long>();
        private readonly Dictionary<int, long> _nextPolls = new Dictionary<int, long>();

        /// <summary>
        /// Sets the polling rate of a port; the port is due at the next call of GetIndicesToPoll.
        /// </summary>
        /// <param name="index">The port index.</param>
        /// <param name="pollingRate">Milliseconds between two reads of the port.</param>
        public void Initialize(int index, int pollingRate)
        {
            lock (_lock)
            {
                _intervals[index] = TimeSpan.FromMilliseconds(pollingRate).Ticks;
                _nextPolls[index] = long.MinValue;
            }
        }

        /// <summary>
        /// Returns the ports due at the given time and schedules each of them one polling rate
        /// later.
        /// </summary>
        /// <param name="ticks">The current time in ticks.</param>
        public IEnumerable<int> GetIndicesToPoll(long ticks)
        {
            var indices = new List<int>();

            lock (_lock)
            {
                foreach (var index in _intervals.Keys)
                {
                    if (_nextPolls[index] <= ticks)
                    {
                        indices.Add(index);
                        _nextPolls[index] = ticks + _intervals[index];
                    }
                }
            }

            return indices;
        }
    }
}
