using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Misc;

/// <summary>
/// Device model key and typed access for <see cref="PresetPositionCommand"/>.
/// </summary>
public interface IPresetPositionCommand : IDeviceCommand
{
}
