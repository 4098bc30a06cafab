using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.WorkingDistance;

/// <summary>
/// The state of the device's working distance monitoring.
/// </summary>
public interface IWorkingDistanceMonitoringStateParameter : ILongParameter
{
}
