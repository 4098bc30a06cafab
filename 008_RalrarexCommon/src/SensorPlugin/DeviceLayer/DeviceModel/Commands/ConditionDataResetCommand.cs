using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;


namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.ConditionData
{
    /// <summary>
    /// Decorates a device command. GetBuilder writes code 1 to V_LorsavoCommands and notifies the
    /// user.
    /// </summary>
    public class ConditionDataResetCommand : CommandDecoratorBase, IConditionDataResetCommand
    {
        public ConditionDataResetCommand(IDeviceCommand command) : base(command)
        {
        }

        /// <summary>
        /// The code is a value of V_LorsavoCommands, so it stays distinct from the codes written
        /// to V_SystemCommand.
        /// </summary>
        public static IDeviceCommandBuilder GetBuilder()
        {
            return new DeviceCommandBuilder<ConditionDataResetCommand>()
                .WithTitle("Condition data reset")
                .WithValue(1)
                .WithVariableId("V_LorsavoCommands")
                .WithUserNotify();
        }
    }
}
