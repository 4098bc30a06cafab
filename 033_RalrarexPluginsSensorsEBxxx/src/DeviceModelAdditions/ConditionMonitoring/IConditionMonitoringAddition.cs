using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.EBxxx.DeviceModelAdditions.ConditionMonitoring;

/// <summary>
/// An addition of condition monitoring; the condition monitoring document shows where a model has
/// one.
/// </summary>
public interface IConditionMonitoringAddition : IDeviceModelAddition
{
}
