using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static2Point.SetPoint1;

/// <summary>
/// Device model key and typed access for <see cref="TeachSp1Tp2Command"/>.
/// </summary>
public interface ITeachSp1Tp2Command : IDeviceCommand
{
}
