using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.RR30.Additions;

/// <summary>
/// The filter time of output 2, which the signal processing group shows beside output 1's.
/// </summary>
public class OutputFilterChannel2Addition : DeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        AttachParameter<Output2FilterTimeParameter>();
    }
}
