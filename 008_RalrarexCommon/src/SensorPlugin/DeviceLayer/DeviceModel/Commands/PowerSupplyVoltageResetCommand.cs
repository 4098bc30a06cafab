/*
 * Belongs to the condition-data resets sharing V_LorsavoCommands, and its code 4 falls between the
 * temperature reset's 2 and the operation time reset's 5.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.ConditionData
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

        public static IDeviceCommandBuilder GetBuilder()
        {
            // The chain repeats the other condition-data builders call for call, and only the
            // title and the value 4 differ.
            return new DeviceCommandBuilder<PowerSupplyVoltageResetCommand>()
                .WithTitle("Power supply voltage reset")
                .WithValue(4)
                .WithVariableId("V_LorsavoCommands")
                .WithUserNotify();
        }
    }
}
