/*
 * Wraps a device command as the user-calibration-reset command and exposes a builder creating this
 * type, with one label serving as both variable id and title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Commands
{
    public class UserCalibrationResetCommand :
        CommandDecoratorBase,
        IUserCalibrationResetCommand
    {
        /// <summary>
        /// Passes the wrapped command straight to the decorator base.
        /// </summary>
        public UserCalibrationResetCommand(IDeviceCommand command) : base(command)
        {
        }

        public static IDeviceCommandBuilder GetBuilder() => new DeviceCommandBuilder<UserCalibrationResetCommand>()
            .WithVariableId("User calibration reset")
            .WithTitle("User calibration reset");
    }
}
