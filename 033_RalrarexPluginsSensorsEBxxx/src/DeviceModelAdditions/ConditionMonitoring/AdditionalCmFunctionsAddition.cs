using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.EBxxx.DeviceModelAdditions.ConditionMonitoring;

/// <summary>
/// Marks a model with condition monitoring; no file names a function it adds beyond the other
/// condition monitoring additions.
/// </summary>
public class AdditionalCmFunctionsAddition : DeviceModelAdditionBase, IConditionMonitoringAddition
{
}
