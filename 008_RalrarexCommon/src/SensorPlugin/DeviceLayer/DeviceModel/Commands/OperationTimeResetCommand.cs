using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;


namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands
{
    /// <summary>
    /// Decorates a device command. GetBuilder writes code 5 to V_LorsavoCommands and notifies the
    /// user.
    /// </summary>
    public class OperationTimeResetCommand : CommandDecoratorBase, IOperationTimeResetCommand
    {
        public OperationTimeResetCommand(IDeviceCommand command) : base(command)
        {
        }

        /// <summary>
        /// Chained setters configure the command; WithUserNotify marks it for a user notification.
        /// </summary>
        public static IDeviceCommandBuilder GetBuilder()
        {
            return new CommandBuilder<OperationTimeResetCommand>()
                .WithTitle("Operation time reset")
                .WithValue(5)
                .WithVariableId("V_LorsavoCommands")
                .WithUserNotify();
        }
    }
}
