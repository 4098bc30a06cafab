/*
 * Attaches a builder for the command type given as T and returns it so its settings can be filled
 * in.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

public interface ICommandBuilderContainer
{
    IDeviceCommandBuilder AttachCommandBuilderForType<T>() where T : IDeviceCommand;
}
