using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;


namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Commands
{
    /// <summary>
    /// Decorates a device command; it is no reset command, so it is not grouped with the factory
    /// reset commands.
    /// </summary>
    public class AutoZeroCommand : CommandDecoratorBase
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
