using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands
{
    /// <summary>
    /// Decorates a device command. GetBuilder writes code 79 to V_SystemCommand. It does not call
    /// WithUserNotify.
    /// </summary>
    public class CancelTeachCommand : CommandDecoratorBase, ICancelTeachCommand
    {
        public CancelTeachCommand(IDeviceCommand command) : base(command)
        {
        }

        public static IDeviceCommandBuilder GetBuilder()
        {
            return new CommandBuilder<CancelTeachCommand>()
                .WithVariableId("V_SystemCommand")
                .WithValue(79)
                .WithTitle("Cancel teach");
        }
    }
}
