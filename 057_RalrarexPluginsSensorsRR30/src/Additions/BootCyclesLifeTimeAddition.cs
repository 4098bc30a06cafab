using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.LifeTime;

namespace Ralrarex.Plugins.Sensors.RR30.Additions;

/// <summary>
/// The boot cycles over the device's life.
/// </summary>
public class BootCyclesLifeTimeAddition : DeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        AttachParameter<BootCyclesLifeTimeParameter>();
    }
}
