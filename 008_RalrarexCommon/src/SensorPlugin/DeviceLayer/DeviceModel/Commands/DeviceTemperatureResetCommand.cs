using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands
{
    /// <summary>
    /// Decorates a device command. GetBuilder writes code 2 to V_LorsavoCommands and notifies the
    /// user.
    /// </summary>
    public class DeviceTemperatureResetCommand : CommandDecoratorBase, IDeviceTemperatureResetCommand
    {
        public DeviceTemperatureResetCommand(IDeviceCommand command) : base(command)
        {
        }

        /// <summary>
        /// The title is shortened to "Device temp. reset" for display.
        /// </summary>
        public static IDeviceCommandBuilder GetBuilder()
        {
            return new CommandBuilder<DeviceTemperatureResetCommand>()
                .WithTitle("Device temp. reset")
                .WithValue(2)
                .WithVariableId("V_LorsavoCommands")
                .WithUserNotify();
        }
    }
}
