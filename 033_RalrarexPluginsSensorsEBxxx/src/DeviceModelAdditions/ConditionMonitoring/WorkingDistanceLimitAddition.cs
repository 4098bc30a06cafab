using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.WorkingDistance;

namespace Ralrarex.Plugins.Sensors.EBxxx.DeviceModelAdditions.ConditionMonitoring;

/// <summary>
/// Adds the working distance monitoring's limits, which the working distance group and document
/// show.
/// </summary>
public class WorkingDistanceLimitAddition : DeviceModelAdditionBase, IConditionMonitoringAddition
{
    public override void AttachParameters()
    {
        AttachParameter<MinWorkingDistanceMonitoringParameter>();
        AttachParameter<MaxWorkingDistanceMonitoringParameter>();
    }
}
