/*
 * Records when a port was last checked and how many milliseconds have passed since then, using
 * local time.
 */
using System;

namespace Ralrarex.Plugins.IoLinkMasters.Zennetra.Scheduling
{
    public class PortSchedule
    {
        public PortSchedule(int index)
        {
            Index = index;
            LastCheck = DateTime.Now;
        }

        public int Index { get; }

        public DateTime LastCheck { get; set; }

        /// <summary>
        /// Cast to int, so it measures gaps of up to about 24 days.
        /// </summary>
        public int MillisecondsSinceLastCheck => (int)DateTime.Now.Subtract(this.LastCheck).TotalMilliseconds;
    }
}
