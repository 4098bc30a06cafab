using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.WorkingDistance;

/// <summary>
/// Device model key of the working distance's maximum over a revolution, shown by the condition
/// data group. No sensor in the tree names its variable.
/// </summary>
public interface IWorkingDistanceMaxRevolutionParameter : INumericParameter
{
}
