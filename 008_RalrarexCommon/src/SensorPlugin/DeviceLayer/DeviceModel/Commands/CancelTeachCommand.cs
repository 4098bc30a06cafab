/*
 * Wraps a device command and supplies a builder that writes value 79 to V_SystemCommand, titled
 * "Cancel teach".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints
{
    public class CancelTeachCommand : CommandDecoratorBase, ICancelTeachCommand
    {
        public CancelTeachCommand(IDeviceCommand command) : base(command)
        {
        }

        public static IDeviceCommandBuilder GetBuilder()
        {
            // No WithUserNotify call is made here, which matches ApplyTeachCommand on the same
            // variable V_SystemCommand.
            return new DeviceCommandBuilder<CancelTeachCommand>()
                .WithVariableId("V_SystemCommand")
                .WithValue(79)
                .WithTitle("Cancel teach");
        }
    }
}
