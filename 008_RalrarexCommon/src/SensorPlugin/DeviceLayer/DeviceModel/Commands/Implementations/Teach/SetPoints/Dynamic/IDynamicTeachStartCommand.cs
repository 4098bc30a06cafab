using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Dynamic;

/// <summary>
/// Device model key and typed access for <see cref="DynamicTeachStartCommand"/>.
/// </summary>
public interface IDynamicTeachStartCommand : IDeviceCommand
{
}
