using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;

/// <summary>
/// Device model key and typed access for <see cref="FactoryResetCommand"/>.
/// </summary>
public interface IFactoryResetCommand : IDeviceCommand, IBasicResetCommand
{
}
