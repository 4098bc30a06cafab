/*
 * Decorates a device command as the start-auto-compensate command; the static builder yields
 * instances of this type with identical variable id and title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Commands
{
    public class StartAutoCompensateCommand :
        CommandDecoratorBase,
        IStartAutoCompensateCommand
    {
        public StartAutoCompensateCommand(IDeviceCommand command) : base(command)
        {
        }

        /// <summary>
        /// The builder's generic argument fixes which command type it creates.
        /// </summary>
        public static IDeviceCommandBuilder GetBuilder() => new DeviceCommandBuilder<StartAutoCompensateCommand>()
            .WithVariableId("Start auto compensate")
            .WithTitle("Start auto compensate");
    }
}
