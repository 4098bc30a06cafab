/*
 * Wraps a device command under the IDynamicTeachSp1Sp2StartCommand interface and supplies a
 * builder that writes value 71 to V_SystemCommand with user notification.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Dynamic.SetPoint1;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Dynamic
{
    public class DynamicTeachStartCommand : CommandDecoratorBase, IDynamicTeachSp1Sp2StartCommand
    {
        public DynamicTeachStartCommand(IDeviceCommand command) : base(command)
        {
        }

        public static IDeviceCommandBuilder GetBuilder()
        {
            // Every builder setting here, value 71 included, equals DynamicTeachSp1StartCommand's,
            // so the two differ only in their class and the interface they implement.
            return new DeviceCommandBuilder<DynamicTeachStartCommand>()
                .WithTitle("Start teach")
                .WithValue(71)
                .WithVariableId("V_SystemCommand")
                .WithUserNotify();
        }
    }
}
