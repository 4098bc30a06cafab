using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.Corner;

/// <summary>
/// Device model key and typed access for <see cref="TeachCorner1Command"/>.
/// </summary>
public interface ITeachCorner1Command : IDeviceCommand
{
}
