using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Reflector;

namespace Ralrarex.Plugins.Sensors.RR30.Additions;

/// <summary>
/// The reflector's position, for the models that measure against a reflector.
/// </summary>
public class ReflectorAddition : DeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        AttachParameter<ReflectorPositionParameter>();
    }
}
