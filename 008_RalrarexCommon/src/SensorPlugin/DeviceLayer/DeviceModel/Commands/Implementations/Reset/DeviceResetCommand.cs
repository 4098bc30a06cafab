using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset
{
    /// <summary>
    /// Decorates a device command. GetBuilder writes the IO-Link system command 128 (device reset)
    /// to V_SystemCommand and notifies the user.
    /// </summary>
    public class DeviceResetCommand : CommandDecoratorBase, IBasicResetCommand, IDeviceResetCommand
    {
        public DeviceResetCommand(IDeviceCommand command) : base(command)
        {
        }

        public static IDeviceCommandBuilder GetBuilder()
        {
            return new DeviceCommandBuilder<DeviceResetCommand>()
                .WithTitle("Device reset")
                .WithValue((ulong) SystemCommand.DeviceReset)
                .WithVariableId("V_SystemCommand")
                .WithUserNotify();
        }
    }
}
