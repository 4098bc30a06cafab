/*
 * Wraps a device command as the factory-reset command and exposes a static builder that produces
 * this type with a matching variable id and title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Commands
{
    public class FactoryResetCommand :
        CommandDecoratorBase,
        IFactoryResetCommand
    {
        public FactoryResetCommand(IDeviceCommand command) : base(command)
        {
        }

        /// <summary>
        /// The variable id and title use the same text here.
        /// </summary>
        public static IDeviceCommandBuilder GetBuilder() => new DeviceCommandBuilder<FactoryResetCommand>()
            .WithVariableId("Factory reset")
            .WithTitle("Factory reset");
    }
}
