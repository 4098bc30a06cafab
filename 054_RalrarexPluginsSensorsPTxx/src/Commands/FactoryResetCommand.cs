/*
 * Decorator that wraps an IDeviceCommand and marks it as a basic reset command. Its static
 * GetBuilder supplies the builder that produces it.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset;

namespace Ralrarex.Plugins.Sensors.PTxx.Commands
{
    public class FactoryResetCommand : CommandDecoratorBase, IBasicResetCommand
    {
        public FactoryResetCommand(IDeviceCommand command)
            : base(command)
        {
        }

        public static IDeviceCommandBuilder GetBuilder()
        {
            // The same text is used as both the variable id and the title.
            return new DeviceCommandBuilder<FactoryResetCommand>()
                .WithVariableId("Factory reset")
                .WithTitle("Factory reset");
        }
    }
}
