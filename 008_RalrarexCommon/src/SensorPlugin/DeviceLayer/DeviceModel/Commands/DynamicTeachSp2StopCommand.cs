/*
 * Wraps a device command and supplies a builder that writes value 74 to V_SystemCommand with user
 * notification, titled "Stop teach".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Dynamic.SetPoint2
{
    public class DynamicTeachSp2StopCommand : CommandDecoratorBase, IDynamicTeachSp2StopCommand
    {
        public DynamicTeachSp2StopCommand(IDeviceCommand command) : base(command)
        {
        }

        public static IDeviceCommandBuilder GetBuilder()
        {
            // The value sits one above the set point 2 start value 73, and the title "Stop teach"
            // is shared with the two other stop builders.
            return new DeviceCommandBuilder<DynamicTeachSp2StopCommand>()
                .WithTitle("Stop teach")
                .WithValue(74)
                .WithVariableId("V_SystemCommand")
                .WithUserNotify();
        }
    }
}
