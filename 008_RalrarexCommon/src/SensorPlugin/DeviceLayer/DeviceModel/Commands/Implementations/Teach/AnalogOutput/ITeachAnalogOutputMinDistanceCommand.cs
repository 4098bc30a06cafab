using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.AnalogOutput;

/// <summary>
/// Device model key and typed access for <see cref="TeachAnalogOutputMinDistanceCommand"/>.
/// </summary>
public interface ITeachAnalogOutputMinDistanceCommand : IDeviceCommand
{
}
