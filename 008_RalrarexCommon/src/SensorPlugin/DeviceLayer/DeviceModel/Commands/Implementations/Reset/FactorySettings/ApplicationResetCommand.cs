using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings
{
    /// <summary>
    /// Decorates a device command. GetBuilder writes the IO-Link system command 129 (application
    /// reset) to V_SystemCommand and notifies the user.
    /// </summary>
    public class ApplicationResetCommand : CommandDecoratorBase, IApplicationResetCommand, IBasicResetCommand
    {
        public ApplicationResetCommand(IDeviceCommand command) : base(command)
        {
        }

        public static IDeviceCommandBuilder GetBuilder()
        {
            return new DeviceCommandBuilder<ApplicationResetCommand>()
                .WithTitle("Application reset")
                .WithValue((ulong) SystemCommand.ApplicationReset)
                .WithVariableId("V_SystemCommand")
                .WithUserNotify();
        }
    }
}
