/*
 * Wraps a device command and supplies a builder that writes value 64 to V_SystemCommand, titled
 * "Apply teach".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints
{
    public class ApplyTeachCommand : CommandDecoratorBase, IApplyTeachCommand
    {
        public ApplyTeachCommand(IDeviceCommand command) : base(command)
        {
        }

        public static IDeviceCommandBuilder GetBuilder()
        {
            // Unlike the dynamic teach start and stop builders, this chain does not call
            // WithUserNotify.
            return new DeviceCommandBuilder<ApplyTeachCommand>()
                .WithVariableId("V_SystemCommand")
                .WithValue(64)
                .WithTitle("Apply teach");
        }
    }
}
