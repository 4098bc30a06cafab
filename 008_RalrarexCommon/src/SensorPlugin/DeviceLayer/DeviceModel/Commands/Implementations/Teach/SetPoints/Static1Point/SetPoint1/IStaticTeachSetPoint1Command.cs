using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint1;

/// <summary>
/// Device model key and typed access for <see cref="StaticTeachSetPoint1Command"/>.
/// </summary>
public interface IStaticTeachSetPoint1Command : IDeviceCommand
{
}
