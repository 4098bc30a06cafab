using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints;

/// <summary>
/// Device model key and typed access for <see cref="CancelTeachCommand"/>.
/// </summary>
public interface ICancelTeachCommand : IDeviceCommand
{
}
