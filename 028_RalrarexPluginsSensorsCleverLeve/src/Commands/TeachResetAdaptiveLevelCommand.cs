/*
 * Defines the zeroing command that resets the adaptive level: a marker interface used as its
 * device model key, and a decorator with a static builder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Commands
{
    /// <summary>
    /// Device model key of the TeachResetAdaptiveLevel command.
    /// </summary>
    public interface ITeachResetAdaptiveLevelCommand : IDeviceCommand
    {
    }

    public class TeachResetAdaptiveLevelCommand : CommandDecoratorBase, ITeachResetAdaptiveLevelCommand
    {
        public TeachResetAdaptiveLevelCommand(IDeviceCommand command) : base(command)
        {
        }

        /// <summary>
        /// Writes value 163 to the shared V_SystemCommand variable and requests user notification.
        /// The title shown to the user is "Zeroing".
        /// </summary>
        public static IDeviceCommandBuilder GetBuilder()
        {
            var builder = new DeviceCommandBuilder<TeachResetAdaptiveLevelCommand>()
                .WithVariableId("V_SystemCommand")
                .WithValue(163)
                .WithTitle("Zeroing")
                .WithUserNotify();
            return builder;
        }
    }
}
