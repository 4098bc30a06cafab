/*
 * Chooses which IO-Link ports to poll. Event checks go round-robin over the IO-Link ports, while
 * the ports checked for state are the ones that have waited longest since UpdatePort last stamped
 * them. Ports are stored by 1-based number.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Plugins.IoLinkMasters.Zennetra.IoTProtocol;

namespace Ralrarex.Plugins.IoLinkMasters.Zennetra.Scheduling
{
    public class PortStateCheckScheduler : IPortStateCheckScheduler
    {
        private readonly List<PortSchedule> _schedules = new List<PortSchedule>();

        private int _currentPortScheduleIndex = -1;

        /// <summary>
        /// Each IO-Link entry at array position i is stored as port i + 1. Calling this again
        /// appends duplicates.
        /// </summary>
        public void Initialize(PortMode[] portModes)
        {
            for (var i = 0; i < portModes.Length; i++)
            {
                if (portModes[i] == PortMode.IoLink)
                {
                    _schedules.Add(new PortSchedule(i + 1));
                }
            }
        }

        /// <summary>
        /// Cycles through the stored schedules: with three schedules the position goes 0, 1, 2, 0.
        /// With no schedules, indexing the empty list throws ArgumentOutOfRangeException.
        /// </summary>
        public int GetNextEventCheckPort()
        {
            _currentPortScheduleIndex++;
            if (_currentPortScheduleIndex >= _schedules.Count)
            {
                _currentPortScheduleIndex = 0;
            }

            return _schedules[_currentPortScheduleIndex].Index;
        }

        /// <summary>
        /// Ports that have waited longest come first. Without UpdatePort calls, the same ports keep
        /// being chosen.
        /// </summary>
        public int[] GetPortsToCheck(int portCountToCheck)
        {
            return _schedules.OrderByDescending(s => s.MillisecondsSinceLastCheck).Take(portCountToCheck).Select(s => s.Index).ToArray();
        }

        /// <summary>
        /// Resets the wait time of the port; an unknown port number is ignored.
        /// </summary>
        public void UpdatePort(int portIndex)
        {
            PortSchedule schedule = _schedules.FirstOrDefault(s => s.Index == portIndex);
            if (schedule != null)
            {
                schedule.LastCheck = System.DateTime.Now;
            }
        }
    }
}
