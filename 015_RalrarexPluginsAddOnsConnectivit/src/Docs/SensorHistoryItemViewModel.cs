/*
 * Wraps one sensor connection record for a table row, exposing its time as a long time string, the
 * sensor name and the event name. Each value is read from the record every time it is accessed.
 */
using Ralrarex.Common.Devices.IoLink;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs;

public class SensorHistoryItemViewModel
{
    private readonly SensorConnection _connectionEvent;

    public SensorHistoryItemViewModel(SensorConnection connectionEvent)
    {
        _connectionEvent = connectionEvent;
    }

    public string TimeStamp => _connectionEvent.DateTime.ToLongTimeString();
    public string Sensor => _connectionEvent.SensorIdentity.Name;
    public string Event => _connectionEvent.ConnectionEvent.ToString();
}
