using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Led;

namespace Ralrarex.Plugins.Sensors.RR30.Additions;

/// <summary>
/// The modes of the device's green and yellow LEDs.
/// </summary>
public class LedSettingsAddition : DeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        AttachParameter<GreenLedModeParameter>();
        AttachParameter<YellowLedModeParameter>();
    }
}
