/*
 * Wraps an IDeviceCommand as a basic reset command for the user calibration. Its static GetBuilder
 * returns the builder that creates this decorator.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset;

namespace Ralrarex.Plugins.Sensors.PTxx.Commands
{
    public class UserCalibrationResetCommand : CommandDecoratorBase, IBasicResetCommand
    {
        public UserCalibrationResetCommand(IDeviceCommand command)
            : base(command)
        {
        }

        public static IDeviceCommandBuilder GetBuilder()
        {
            // "Calibration reset" is used both as the variable id and as the title.
            return new DeviceCommandBuilder<UserCalibrationResetCommand>()
                .WithVariableId("Calibration reset")
                .WithTitle("Calibration reset");
        }
    }
}
