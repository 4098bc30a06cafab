/*
 * Wraps a device command and supplies its builder through an object initializer on
 * DeviceCommandBuilder rather than through the fluent With calls.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Misc
{
    /// <summary>
    /// Decorates a device command. GetBuilder writes code 88 to V_LorsavoCommands.
    /// </summary>
    public class SetAnalogOutScaleToMaxCommand : CommandDecoratorBase, ISetAnalogOutScaleToMaxCommand
    {
        public SetAnalogOutScaleToMaxCommand(IDeviceCommand command) : base(command)
        {
        }

        public static IDeviceCommandBuilder GetBuilder()
        {
            // Setting Title, VariableId and Value directly skips WithUserNotify, so this is the
            // only V_LorsavoCommands builder here that leaves the notify setting at the builder's
            // default.
            return new DeviceCommandBuilder<SetAnalogOutScaleToMaxCommand>()
            {
                Title = "Analog Output to Max.",
                VariableId = "V_LorsavoCommands",
                Value = 88,
            };
        }
    }
}
