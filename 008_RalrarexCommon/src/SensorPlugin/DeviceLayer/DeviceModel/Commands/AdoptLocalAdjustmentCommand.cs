using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands
{
    /// <summary>
    /// Decorates a device command. GetBuilder writes code 160 to V_SystemCommand and notifies the
    /// user.
    /// </summary>
    public class AdoptLocalAdjustmentCommand : CommandDecoratorBase, IAdoptLocalAdjustmentCommand
    {
        public AdoptLocalAdjustmentCommand(IDeviceCommand command) : base(command)
        {
        }

        /// <summary>
        /// Chained setters configure the command; WithUserNotify marks it for a user notification.
        /// </summary>
        public static IDeviceCommandBuilder GetBuilder()
        {
            return new CommandBuilder<AdoptLocalAdjustmentCommand>()
                .WithTitle("Adopt local adjustment")
                .WithValue(160)
                .WithVariableId("V_SystemCommand")
                .WithUserNotify();
        }
    }
}
