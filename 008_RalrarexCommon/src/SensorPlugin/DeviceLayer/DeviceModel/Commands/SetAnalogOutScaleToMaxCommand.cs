using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands
{
    /// <summary>
    /// Decorates a device command. GetBuilder writes code 88 to V_LorsavoCommands.
    /// </summary>
    public class SetAnalogOutScaleToMaxCommand : CommandDecoratorBase, ISetAnalogOutScaleToMaxCommand
    {
        public SetAnalogOutScaleToMaxCommand(IDeviceCommand command) : base(command)
        {
        }

        /// <summary>
        /// Uses an object initializer instead of the fluent setters. It sets no user notification.
        /// </summary>
        public static IDeviceCommandBuilder GetBuilder()
        {
            return new CommandBuilder<SetAnalogOutScaleToMaxCommand>()
            {
                Title = "Analog Output to Max.",
                VariableId = "V_LorsavoCommands",
                Value = 88,
            };
        }
    }
}
