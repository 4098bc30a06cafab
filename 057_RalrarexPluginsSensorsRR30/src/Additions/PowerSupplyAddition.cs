using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;

namespace Ralrarex.Plugins.Sensors.RR30.Additions;

/// <summary>
/// The power supply voltage the device measures.
/// </summary>
public class PowerSupplyAddition : DeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        AttachParameter<ActualPowerSupplyVoltageParameter>();
    }
}
