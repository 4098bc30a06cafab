using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands
{
    /// <summary>
    /// Decorates a device command. GetBuilder writes code 64 to V_SystemCommand. It does not call
    /// WithUserNotify.
    /// </summary>
    public class ApplyTeachCommand : CommandDecoratorBase, IApplyTeachCommand
    {
        public ApplyTeachCommand(IDeviceCommand command) : base(command)
        {
        }

        public static IDeviceCommandBuilder GetBuilder()
        {
            return new CommandBuilder<ApplyTeachCommand>()
                .WithVariableId("V_SystemCommand")
                .WithValue(64)
                .WithTitle("Apply teach");
        }
    }
}
