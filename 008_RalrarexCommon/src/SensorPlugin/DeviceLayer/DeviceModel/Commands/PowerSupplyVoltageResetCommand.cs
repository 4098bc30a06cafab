using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands
{
    /// <summary>
    /// Decorates a device command. GetBuilder writes code 4 to V_LorsavoCommands and notifies the
    /// user.
    /// </summary>
    public class PowerSupplyVoltageResetCommand : CommandDecoratorBase, IPowerSupplyVoltageResetCommand
    {
        public PowerSupplyVoltageResetCommand(IDeviceCommand command) : base(command)
        {
        }

        /// <summary>
        /// Chained setters configure the command; WithUserNotify marks it for a user notification.
        /// </summary>
        public static IDeviceCommandBuilder GetBuilder()
        {
            return new CommandBuilder<PowerSupplyVoltageResetCommand>()
                .WithTitle("Power supply voltage reset")
                .WithValue(4)
                .WithVariableId("V_LorsavoCommands")
                .WithUserNotify();
        }
    }
}
