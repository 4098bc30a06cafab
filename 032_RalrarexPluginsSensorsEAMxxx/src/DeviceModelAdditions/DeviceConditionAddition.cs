using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.EAMxxx.Parameters;

namespace Ralrarex.Plugins.Sensors.EAMxxx.DeviceModelAdditions;

/// <summary>
/// The condition values an encoder records: its temperature, external supply voltage (now, lowest
/// and highest), battery voltage and operating times, which the condition group shows.
/// </summary>
public class DeviceConditionAddition : DeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        AttachParameter<DeviceTemperatureCurrentParameter>();
        AttachParameter<DeviceTemperatureMinParameter>();
        AttachParameter<DeviceTemperatureMaxParameter>();
        AttachParameter<ExternalSupplyVoltageCurrentParameter>();
        AttachParameter<ExternalSupplyVoltageMinParameter>();
        AttachParameter<ExternalSupplyVoltageMaxParameter>();
        AttachParameter<BatteryVoltageCurrentParameter>();
        AttachParameter<OperationTimeCurrentParameter>();
        AttachParameter<OperationTimeTotalParameter>();
    }
}
