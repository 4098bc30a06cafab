/*
 * Wraps a device command and supplies a builder that writes value 73 to V_SystemCommand with user
 * notification, titled "Start teach".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Dynamic.SetPoint2
{
    public class DynamicTeachSp2StartCommand : CommandDecoratorBase, IDynamicTeachSp2StartCommand
    {
        public DynamicTeachSp2StartCommand(IDeviceCommand command) : base(command)
        {
        }

        public static IDeviceCommandBuilder GetBuilder()
        {
            // The title matches the set point 1 start builder, so only the value 73 tells the two
            // apart, and its stop counterpart writes 74.
            return new DeviceCommandBuilder<DynamicTeachSp2StartCommand>()
                .WithTitle("Start teach")
                .WithValue(73)
                .WithVariableId("V_SystemCommand")
                .WithUserNotify();
        }
    }
}
