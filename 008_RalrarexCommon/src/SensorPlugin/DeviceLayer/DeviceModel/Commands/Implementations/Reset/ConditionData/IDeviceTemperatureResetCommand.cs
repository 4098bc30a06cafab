using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.ConditionData;

/// <summary>
/// Device model key and typed access for <see cref="DeviceTemperatureResetCommand"/>.
/// </summary>
public interface IDeviceTemperatureResetCommand : IDeviceCommand
{
}
