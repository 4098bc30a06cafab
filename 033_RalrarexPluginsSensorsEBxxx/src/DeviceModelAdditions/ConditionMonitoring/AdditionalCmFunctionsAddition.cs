using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.EBxxx.DeviceModelAdditions.ConditionMonitoring;

/// <summary>
/// Marks a model with condition monitoring; it adds no function beyond the other condition
/// monitoring additions.
/// </summary>
public class AdditionalCmFunctionsAddition : DeviceModelAdditionBase, IConditionMonitoringAddition
{
}
