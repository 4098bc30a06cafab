using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.Misc;

/// <summary>
/// Device model key and typed access for <see cref="TeachZeroPositionCommand"/>.
/// </summary>
public interface ITeachZeroPositionCommand : IDeviceCommand
{
}
