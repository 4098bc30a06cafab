using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.Corner;

/// <summary>
/// Device model key and typed access for <see cref="TeachCorner2Command"/>.
/// </summary>
public interface ITeachCorner2Command : IDeviceCommand
{
}
