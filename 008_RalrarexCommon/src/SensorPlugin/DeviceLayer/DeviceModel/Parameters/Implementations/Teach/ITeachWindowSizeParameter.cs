using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;

/// <summary>
/// Device model key of the window size, shown in the switching channel group's window teach
/// section; plugin 049 attaches <see cref="TeachWindowSizeParameter"/>.
/// </summary>
public interface ITeachWindowSizeParameter : INumericParameter
{
}
