/*
 * Holds one port's number and the local clock time of its last check.
 */
namespace Ralrarex.Common.IoLink.JsonIntegration.IoLinkMasters.Scheduling;

public class PortSchedule
{
    public PortSchedule(int index)
    {
        Index = index;
        // Starting at construction time makes a new port count as just checked.
        LastCheck = DateTime.Now;
    }

    public int Index { get; }

    public DateTime LastCheck { get; set; }

    /// <summary>
    /// The cast drops fractional milliseconds.
    /// </summary>
    public int MillisecondsSinceLastCheck => (int)DateTime.Now.Subtract(LastCheck).TotalMilliseconds;
}
