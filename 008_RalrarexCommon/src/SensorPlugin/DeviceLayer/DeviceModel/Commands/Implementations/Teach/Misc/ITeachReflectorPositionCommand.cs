using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.Misc;

/// <summary>
/// Device model key and typed access for <see cref="TeachReflectorPositionCommand"/>.
/// </summary>
public interface ITeachReflectorPositionCommand : IDeviceCommand
{
}
