using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands
{
    /// <summary>
    /// Decorates a device command. GetBuilder writes code 71 to V_SystemCommand and notifies the
    /// user.
    /// </summary>
    public class DynamicTeachSp1StartCommand : CommandDecoratorBase, IDynamicTeachSp1StartCommand
    {
        public DynamicTeachSp1StartCommand(IDeviceCommand command) : base(command)
        {
        }

        /// <summary>
        /// DynamicTeachStartCommand sends the same code 71 with the same title.
        /// </summary>
        public static IDeviceCommandBuilder GetBuilder()
        {
            return new CommandBuilder<DynamicTeachSp1StartCommand>()
                .WithTitle("Start teach")
                .WithValue(71)
                .WithVariableId("V_SystemCommand")
                .WithUserNotify();
        }
    }
}
