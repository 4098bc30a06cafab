using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands
{
    /// <summary>
    /// Decorates a device command. GetBuilder writes code 74 to V_SystemCommand and notifies the
    /// user.
    /// </summary>
    public class DynamicTeachSp2StopCommand : CommandDecoratorBase, IDynamicTeachSp2StopCommand
    {
        public DynamicTeachSp2StopCommand(IDeviceCommand command) : base(command)
        {
        }

        /// <summary>
        /// The title matches the Sp1 stop command; only the code, 74 here, tells them apart.
        /// </summary>
        public static IDeviceCommandBuilder GetBuilder()
        {
            return new CommandBuilder<DynamicTeachSp2StopCommand>()
                .WithTitle("Stop teach")
                .WithValue(74)
                .WithVariableId("V_SystemCommand")
                .WithUserNotify();
        }
    }
}
