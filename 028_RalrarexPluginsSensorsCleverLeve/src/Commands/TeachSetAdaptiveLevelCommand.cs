/*
 * Defines the command that stores the filled-tank state as the adaptive level: a marker interface
 * that is its device model key, and a decorator with a builder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Commands
{
    /// <summary>
    /// Device model key of the TeachSetAdaptiveLevel command.
    /// </summary>
    public interface ITeachSetAdaptiveLevelCommand : IDeviceCommand
    {
    }

    public class TeachSetAdaptiveLevelCommand : CommandDecoratorBase, ITeachSetAdaptiveLevelCommand
    {
        public TeachSetAdaptiveLevelCommand(IDeviceCommand command) : base(command)
        {
        }

        /// <summary>
        /// Writes value 164 to the shared V_SystemCommand variable and requests user notification.
        /// The title shown is "Filled tank state".
        /// </summary>
        public static IDeviceCommandBuilder GetBuilder()
        {
            var builder = new DeviceCommandBuilder<TeachSetAdaptiveLevelCommand>()
                .WithVariableId("V_SystemCommand")
                .WithValue(164)
                .WithTitle("Filled tank state")
                .WithUserNotify();
            return builder;
        }
    }
}
