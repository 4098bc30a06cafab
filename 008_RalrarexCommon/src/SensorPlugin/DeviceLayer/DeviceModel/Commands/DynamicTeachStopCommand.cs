using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands
{
    /// <summary>
    /// Decorates a device command. GetBuilder writes code 72 to V_SystemCommand and notifies the
    /// user.
    /// </summary>
    public class DynamicTeachStopCommand : CommandDecoratorBase, IDynamicTeachStopCommand
    {
        public DynamicTeachStopCommand(IDeviceCommand command) : base(command)
        {
        }

        /// <summary>
        /// Sends the same code and title as DynamicTeachSp1StopCommand.
        /// </summary>
        public static IDeviceCommandBuilder GetBuilder()
        {
            return new CommandBuilder<DynamicTeachStopCommand>()
                .WithTitle("Stop teach")
                .WithValue(72)
                .WithVariableId("V_SystemCommand")
                .WithUserNotify();
        }
    }
}
