using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings
{
    /// <summary>
    /// Decorates a device command. GetBuilder writes the IO-Link system command 131 (back-to-box
    /// reset) to V_SystemCommand and notifies the user.
    /// </summary>
    public class BackToBoxResetCommand : CommandDecoratorBase, IBackToBoxResetCommand, IBasicResetCommand
    {
        public BackToBoxResetCommand(IDeviceCommand command) : base(command)
        {
        }

        public static IDeviceCommandBuilder GetBuilder()
        {
            return new DeviceCommandBuilder<BackToBoxResetCommand>()
                .WithTitle("Back-to-box reset")
                .WithValue(131)
                .WithVariableId("V_SystemCommand")
                .WithUserNotify();
        }
    }
}
