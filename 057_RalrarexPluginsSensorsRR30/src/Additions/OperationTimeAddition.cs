using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.Operation;

namespace Ralrarex.Plugins.Sensors.RR30.Additions;

/// <summary>
/// The device's operation times: over its life and since power-up.
/// </summary>
public class OperationTimeAddition : DeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        AttachParameter<OperationTimeLifeTimeParameter>();
        AttachParameter<OperationTimePowerUpParameter>();
    }
}
