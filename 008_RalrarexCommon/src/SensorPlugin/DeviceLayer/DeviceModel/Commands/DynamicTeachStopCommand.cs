/*
 * Wraps a device command under the IDynamicTeachSp1Sp2StopCommand interface and supplies a builder
 * that writes value 72 to V_SystemCommand with user notification.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Dynamic.SetPoint1;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Dynamic
{
    public class DynamicTeachStopCommand : CommandDecoratorBase, IDynamicTeachSp1Sp2StopCommand
    {
        public DynamicTeachStopCommand(IDeviceCommand command) : base(command)
        {
        }

        public static IDeviceCommandBuilder GetBuilder()
        {
            // The title and the value 72 match DynamicTeachSp1StopCommand exactly, so only the
            // class and the interface distinguish the two builders.
            return new DeviceCommandBuilder<DynamicTeachStopCommand>()
                .WithTitle("Stop teach")
                .WithValue(72)
                .WithVariableId("V_SystemCommand")
                .WithUserNotify();
        }
    }
}
