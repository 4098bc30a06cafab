/*
 * Wraps a device command and supplies the "Preset Position" builder, whose value is the highest of
 * those written to V_LorsavoCommands in these commands.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Misc
{
    /// <summary>
    /// Decorates a device command. GetBuilder writes code 208 to V_LorsavoCommands and notifies
    /// the user.
    /// </summary>
    public class PresetPositionCommand : CommandDecoratorBase, IPresetPositionCommand
    {
        public PresetPositionCommand(IDeviceCommand command) : base(command)
        {
        }

        public static IDeviceCommandBuilder GetBuilder()
        {
            // Unlike AdoptLocalAdjustmentCommand, another Misc command, this one targets
            // V_LorsavoCommands rather than V_SystemCommand.
            return new DeviceCommandBuilder<PresetPositionCommand>()
                .WithTitle("Preset Position")
                .WithValue(208)
                .WithVariableId("V_LorsavoCommands")
                .WithUserNotify();
        }
    }
}
