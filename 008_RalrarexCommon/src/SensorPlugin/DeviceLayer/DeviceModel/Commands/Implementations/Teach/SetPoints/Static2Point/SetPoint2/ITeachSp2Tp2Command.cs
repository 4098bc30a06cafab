using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static2Point.SetPoint2;

/// <summary>
/// Device model key and typed access for <see cref="TeachSp2Tp2Command"/>.
/// </summary>
public interface ITeachSp2Tp2Command : IDeviceCommand
{
}
