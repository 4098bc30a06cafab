/*
 * Wraps a device command and supplies a builder that writes value 72 to V_SystemCommand with user
 * notification, titled "Stop teach".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Dynamic.SetPoint1
{
    public class DynamicTeachSp1StopCommand : CommandDecoratorBase, IDynamicTeachSp1StopCommand
    {
        public DynamicTeachSp1StopCommand(IDeviceCommand command) : base(command)
        {
        }

        public static IDeviceCommandBuilder GetBuilder()
        {
            // DynamicTeachStopCommand builds the same value 72 and title, and the set point 2 pair
            // uses 73 and 74 instead.
            return new DeviceCommandBuilder<DynamicTeachSp1StopCommand>()
                .WithTitle("Stop teach")
                .WithValue(72)
                .WithVariableId("V_SystemCommand")
                .WithUserNotify();
        }
    }
}
