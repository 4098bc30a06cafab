/*
 * Wraps a device command as both IFactoryResetCommand and IBasicResetCommand, and supplies a
 * builder that writes SystemCommand.RestoreFactorySettings to V_SystemCommand with user
 * notification.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings
{
    public class FactoryResetCommand : CommandDecoratorBase, IFactoryResetCommand, IBasicResetCommand
    {
        public FactoryResetCommand(IDeviceCommand command) : base(command)
        {
        }

        /// <summary>
        /// The factory adjustments reset is a separate command, code 21 on V_LorsavoCommands.
        /// </summary>
        public static IDeviceCommandBuilder GetBuilder()
        {
            return new DeviceCommandBuilder<FactoryResetCommand>()
                .WithTitle("Factory reset")
                .WithValue((ulong) SystemCommand.RestoreFactorySettings)
                .WithVariableId("V_SystemCommand")
                .WithUserNotify();
        }
    }
}
