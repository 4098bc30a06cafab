using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;

namespace Ralrarex.Plugins.Sensors.RR30.Additions;

/// <summary>
/// The device temperature and the unit it is shown in.
/// </summary>
public class DeviceTemperatureAddition : DeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        AttachParameter<DeviceTemperatureLongParameter>();
        AttachParameter<TemperatureUnitParameter>();
    }
}
