/*
 * Lets callers fetch the builder for a command type T, where T must implement IDeviceCommand.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder
{
    public interface ICommandBuilderContainer
    {
        IDeviceCommandBuilder GetCommandBuilder<T>() where T : IDeviceCommand;
}
}
