using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

/// <summary>
/// Device model key and typed access for <see cref="TeachSp2Tp1Command"/>.
/// </summary>
public interface ITeachSp2Tp1Command : IDeviceCommand
{
}
