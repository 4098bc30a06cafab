using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.WorkingDistance;

/// <summary>
/// Device model key of the working distance, which plugin 033 charts over time. No sensor in the
/// tree names its variable.
/// </summary>
public interface IWorkingDistanceParameter : INumericParameter
{
}
