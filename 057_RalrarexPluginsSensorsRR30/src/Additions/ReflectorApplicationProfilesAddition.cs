using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.RR30.Additions;

/// <summary>
/// The application profiles of the model that measures against reflectors.
/// </summary>
public class ReflectorApplicationProfilesAddition : DeviceModelAdditionBase
{
    public override void AttachCommands()
    {
        AttachCommand<StandardASPCommand>();
        AttachCommand<AmplitudeReflectorASPCommand>();
        AttachCommand<MultiReflectorASPCommand>();
    }
}
