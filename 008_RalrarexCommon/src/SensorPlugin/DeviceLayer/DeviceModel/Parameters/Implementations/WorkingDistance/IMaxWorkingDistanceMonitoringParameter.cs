using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.WorkingDistance;

/// <summary>
/// Device model key and typed access for <see cref="MaxWorkingDistanceMonitoringParameter"/>.
/// </summary>
public interface IMaxWorkingDistanceMonitoringParameter : ILongParameter
{
}
