/*
 * Type-keyed store of device commands. Every query (get, attached, built, has, all of a type)
 * takes the command type as T. AddCommand accepts any IDeviceCommand under T, and AttachCommand
 * returns a command builder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel
{
    public interface ICommandContainer
    {
        T GetCommand<T>() where T : IDeviceCommand;

        bool IsCommandAttached<T>() where T : IDeviceCommand;
        bool HasCommand<T>() where T : IDeviceCommand;
        IEnumerable<T> GetAllCommandsOfType<T>() where T : IDeviceCommand;

        bool IsCommandBuilt<T>() where T : IDeviceCommand;

        void AddCommand<T>(IDeviceCommand command) where T : IDeviceCommand;

        Builder.IDeviceCommandBuilder AttachCommand<T>() where T : IDeviceCommand;
    }
}
