/*
 * One of the condition-data resets on V_LorsavoCommands, whose codes here are 1, 2, 4 and 5, and
 * this one takes the last of them.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;


namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.ConditionData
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

        public static IDeviceCommandBuilder GetBuilder()
        {
            // Only the title and code 5 distinguish this builder from the power supply voltage
            // reset, which writes 4 to the same variable.
            return new DeviceCommandBuilder<OperationTimeResetCommand>()
                .WithTitle("Operation time reset")
                .WithValue(5)
                .WithVariableId("V_LorsavoCommands")
                .WithUserNotify();
        }
    }
}
