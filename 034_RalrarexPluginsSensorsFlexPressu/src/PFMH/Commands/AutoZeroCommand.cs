using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;


namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Commands
{
    /// <summary>
    /// Decorates a device command; it is marked as a factory reset command, so it is grouped with
    /// the factory reset commands.
    /// </summary>
    public class AutoZeroCommand : CommandDecoratorBase, IFactoryResetCommand
    {
        public AutoZeroCommand(IDeviceCommand command) : base(command)
        {
        }

        public static IDeviceCommandBuilder GetBuilder()
        {
            // The variable id and title are the same text; the variable id selects the command
            // variable on the device.
            return new DeviceCommandBuilder<AutoZeroCommand>()
                .WithVariableId("Auto zero")
                .WithTitle("Auto zero");
        }
    }
}
