using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Distance;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time;

namespace Ralrarex.Plugins.Sensors.RR30.Additions;

/// <summary>
/// The disruption filter: its time and the distance deviation it tolerates.
/// </summary>
public class DisruptionFilterAddition : DeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        AttachParameter<PerturbationTimeParameter>();
        AttachParameter<DistanceDeviationParameter>();
    }
}
