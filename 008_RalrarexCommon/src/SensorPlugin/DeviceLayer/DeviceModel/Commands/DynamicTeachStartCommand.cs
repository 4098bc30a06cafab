using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands
{
    /// <summary>
    /// Decorates a device command. GetBuilder writes code 71 to V_SystemCommand and notifies the
    /// user.
    /// </summary>
    public class DynamicTeachStartCommand : CommandDecoratorBase, IDynamicTeachStartCommand
    {
        public DynamicTeachStartCommand(IDeviceCommand command) : base(command)
        {
        }

        /// <summary>
        /// Sends the same code and title as DynamicTeachSp1StartCommand.
        /// </summary>
        public static IDeviceCommandBuilder GetBuilder()
        {
            return new CommandBuilder<DynamicTeachStartCommand>()
                .WithTitle("Start teach")
                .WithValue(71)
                .WithVariableId("V_SystemCommand")
                .WithUserNotify();
        }
    }
}
