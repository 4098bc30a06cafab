/*
 * Wraps a device command and supplies a builder that writes value 71 to V_SystemCommand with user
 * notification, titled "Start teach".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Dynamic.SetPoint1
{
    public class DynamicTeachSp1StartCommand : CommandDecoratorBase, IDynamicTeachSp1StartCommand
    {
        public DynamicTeachSp1StartCommand(IDeviceCommand command) : base(command)
        {
        }

        public static IDeviceCommandBuilder GetBuilder()
        {
            // DynamicTeachStartCommand also writes value 71, so both builders yield the same
            // write, while the matching stop builders use 72.
            return new DeviceCommandBuilder<DynamicTeachSp1StartCommand>()
                .WithTitle("Start teach")
                .WithValue(71)
                .WithVariableId("V_SystemCommand")
                .WithUserNotify();
        }
    }
}
