using Ralrarex.Plugins.Sensors.HOGxxx.Utils.Events.Enums;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Utils.Events.StatusCode;

/// <summary>
/// The category byte of an event's status code: a flag per category (bits 0 to 3, in the order
/// of the histograms), the persistence (bits 4 and 5), whether it arose at initialization or
/// startup (bit 6) and whether it is an error rather than a warning (bit 7).
/// </summary>
public class EventCategory(uint bits)
{
    public bool Position0 { get; } = (bits & 0x01) != 0;

    public bool Position1 { get; } = (bits & 0x02) != 0;

    public bool ApplicationEnvironment { get; } = (bits & 0x04) != 0;

    public bool Info { get; } = (bits & 0x08) != 0;

    public EventPersistence EventPersistence { get; } = (EventPersistence)((bits >> 4) & 0x03);

    public bool InitializationStartup { get; } = (bits & 0x40) != 0;

    public bool ErrorWarning { get; } = (bits & 0x80) != 0;
}
