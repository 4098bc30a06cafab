/*
 * Looks up built commands by type. GetCommand returns one and GetAllCommandsOfType a sequence.
 * HasCommand lets callers test for presence first. AttachCommand returns a builder, not a command.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

public interface ICommandContainer
{
    T GetCommand<T>() where T : IDeviceCommand;
    IEnumerable<T> GetAllCommandsOfType<T>() where T : IDeviceCommand;
    IEnumerable<IDeviceCommand> GetAllCommands();
    bool HasCommand<T>() where T : IDeviceCommand;
    IDeviceCommandBuilder AttachCommand<T>() where T : IDeviceCommand;
}
