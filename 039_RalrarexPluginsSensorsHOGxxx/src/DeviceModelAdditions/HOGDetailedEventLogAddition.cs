using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

namespace Ralrarex.Plugins.Sensors.HOGxxx.DeviceModelAdditions;

/// <summary>
/// The event log and the event histogram of the encoders that keep them (the events document
/// shows them).
/// </summary>
public class HOGDetailedEventLogAddition : DeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        AttachParameter<EventLogParameter>();
        AttachParameter<EventHistogramParameter>();
    }
}
