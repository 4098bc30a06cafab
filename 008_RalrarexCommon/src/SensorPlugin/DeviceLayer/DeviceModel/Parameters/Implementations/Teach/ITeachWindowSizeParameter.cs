using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;

/// <summary>
/// Device model key of the window size, shown in the switching channel group's window teach
/// section. No sensor in the tree names its variable, so no parameter class implements it here.
/// </summary>
public interface ITeachWindowSizeParameter : INumericParameter
{
}
