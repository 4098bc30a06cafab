using Ralrarex.Plugins.Sensors.HOGxxx.Utils.Events.Enums;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Utils.Events;

/// <summary>
/// The event category whose histogram was selected.
/// </summary>
public class HistogramSelectedEventArgs(EventCategory category) : EventArgs
{
    public EventCategory Category { get; } = category;
}
