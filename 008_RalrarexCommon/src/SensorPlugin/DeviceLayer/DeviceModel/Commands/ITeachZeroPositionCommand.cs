using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

/// <summary>
/// Device model key and typed access for <see cref="TeachZeroPositionCommand"/>.
/// </summary>
public interface ITeachZeroPositionCommand : IDeviceCommand
{
}
