using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Dynamic.SetPoint1;

/// <summary>
/// Device model key and typed access for <see cref="DynamicTeachSp1StopCommand"/>.
/// </summary>
public interface IDynamicTeachSp1StopCommand : IDeviceCommand
{
}
