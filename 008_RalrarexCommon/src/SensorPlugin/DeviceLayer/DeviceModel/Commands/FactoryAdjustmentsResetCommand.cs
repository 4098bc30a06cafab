/*
 * Builds the "Factory sensor adjustments reset" write on V_LorsavoCommands, kept apart from
 * FactoryResetCommand, which writes an enum value to V_SystemCommand instead.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings
{
    /// <summary>
    /// Decorates a device command. GetBuilder writes code 21 to V_LorsavoCommands and notifies the
    /// user.
    /// </summary>
    public class FactoryAdjustmentsResetCommand : CommandDecoratorBase, IFactoryAdjustmentsResetCommand
    {
        public FactoryAdjustmentsResetCommand(IDeviceCommand command) : base(command)
        {
        }

        public static IDeviceCommandBuilder GetBuilder()
        {
            // No other builder here writes code 21 to V_LorsavoCommands, which also carries 1, 2,
            // 4, 5, 12, 16, 17, 88 and 208.
            return new DeviceCommandBuilder<FactoryAdjustmentsResetCommand>()
                .WithTitle("Factory sensor adjustments reset")
                .WithValue(21)
                .WithVariableId("V_LorsavoCommands")
                .WithUserNotify();
        }
    }
}
