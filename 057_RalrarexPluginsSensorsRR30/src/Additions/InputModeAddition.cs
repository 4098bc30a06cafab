using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Input.Digital;

namespace Ralrarex.Plugins.Sensors.RR30.Additions;

/// <summary>
/// The digital input's mode, which the digital input group shows.
/// </summary>
public class InputModeAddition : DeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        AttachParameter<DigitalInputModeParameter>();
    }
}
