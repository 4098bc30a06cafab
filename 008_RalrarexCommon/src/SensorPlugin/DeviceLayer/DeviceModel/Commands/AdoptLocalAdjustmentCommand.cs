/*
 * Wraps a device command and supplies a builder that writes value 160 to V_SystemCommand with user
 * notification.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Misc
{
    public class AdoptLocalAdjustmentCommand : CommandDecoratorBase, IAdoptLocalAdjustmentCommand
    {
        /// <summary>
        /// The wrapped command is handed straight to CommandDecoratorBase, and this class adds no
        /// state of its own.
        /// </summary>
        public AdoptLocalAdjustmentCommand(IDeviceCommand command) : base(command)
        {
        }

        public static IDeviceCommandBuilder GetBuilder()
        {
            return new DeviceCommandBuilder<AdoptLocalAdjustmentCommand>()
                .WithTitle("Adopt local adjustment")
                .WithValue(160)
                .WithVariableId("V_SystemCommand")
                .WithUserNotify();
        }
    }
}
