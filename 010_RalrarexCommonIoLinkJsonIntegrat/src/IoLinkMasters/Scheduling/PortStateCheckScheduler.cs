/*
 * Keeps one schedule per IO-Link port and hands ports out either in turn for event checks or by
 * the longest time since their last check. UpdatePort records a finished check.
 */
namespace Ralrarex.Common.IoLink.JsonIntegration.IoLinkMasters.Scheduling;

public class PortStateCheckScheduler : IPortStateCheckScheduler
{
    private readonly List<PortSchedule> _schedules = new();

    /// <summary>
    /// Starts at -1 so that the first call lands on the first schedule.
    /// </summary>
    private int _currentPortScheduleIndex = -1;

    public void Initialize(PortMode[] portModes)
    {
        for (int i = 0; i < portModes.Length; i++)
        {
            // Port numbers are 1-based: modes [Disabled, IoLink, IoLink] schedule ports 2 and 3.
            if (portModes[i] == PortMode.IoLink) _schedules.Add(new PortSchedule(i + 1));
        }
    }

    public int GetNextEventCheckPort()
    {
        _currentPortScheduleIndex++;

        // With ports 2 and 3, calls return 2, 3, 2; with no ports, -1.
        if (_currentPortScheduleIndex >= _schedules.Count) _currentPortScheduleIndex = 0;

        if (_schedules.Count <= 0)
        {
            return -1;
        }

        return _schedules[_currentPortScheduleIndex].Index;
    }

    public int[] GetPortsToCheck(int portCountToCheck)
    {
        // Oldest check first; asking for more ports than are scheduled returns all of them.
        return _schedules
            .OrderByDescending(s => s.MillisecondsSinceLastCheck)
            .Take(portCountToCheck)
            .Select(s => s.Index)
            .ToArray();
    }

    public void UpdatePort(int portIndex)
    {
        var schedule = _schedules.FirstOrDefault(s => s.Index == portIndex);

        // Port numbers that are not scheduled are ignored.
        if (schedule != null) schedule.LastCheck = DateTime.Now;
    }
}
