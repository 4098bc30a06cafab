using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;


namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Commands
{
    /// <summary>
    /// Decorates a device command and marks it as a factory reset command.
    /// </summary>
    public class FactoryResetCommand : CommandDecoratorBase, IFactoryResetCommand
    {
        public FactoryResetCommand(IDeviceCommand command) : base(command)
        {
        }

        public static IDeviceCommandBuilder GetBuilder()
        {
            // The variable id chooses which device command runs, and the title is the text shown
            // to the user.
            return new DeviceCommandBuilder<FactoryResetCommand>()
                .WithVariableId("Factory reset")
                .WithTitle("Factory reset");
        }
    }
}
