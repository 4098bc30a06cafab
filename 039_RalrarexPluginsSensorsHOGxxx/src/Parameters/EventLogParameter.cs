/*
 * Cuts the octet-string value into 16-byte records, builds a log entry from each and returns them
 * ordered by event number. GetBuilder registers it under its variable id with a 2000 ms update
 * interval.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.OctetString;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.HOGxxx.Utils.Events;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

public class EventLogParameter(OctetStringParameter parameter) : OctetStringParameterDecoratorBase(parameter), IEventLogParameter
{
    public IEnumerable<HogEventLogEntry> GetLogEntries()
    {
        var entries = new List<HogEventLogEntry>();

        if (Value == null)
        {
            return entries;
        }

        foreach (var c in Value.Chunk(16))
        {
            // A trailing chunk shorter than 16 bytes is dropped, so a 40-byte value yields two
            // entries.
            if (c.Length == 16)
            {
                entries.Add(new HogEventLogEntry(c));
            }
        }

        // Sorting by EventNo orders entries by event number rather than by their byte position.
        entries.Sort((x, y) => x.EventNo - y.EventNo);

        return entries;
    }
    
    public static Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.IDeviceParameterBuilder GetBuilder()
    {
        return new Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.OctetStringParameterBuilder<EventLogParameter>()
            .WithVariableId("SDL_DID_EVENT_LOG")
            .WithUpdateIntervalMs(2000);
    }
}
