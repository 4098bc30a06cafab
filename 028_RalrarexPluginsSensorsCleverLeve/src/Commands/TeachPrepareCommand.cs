/*
 * Defines the teach-prepare device command: a marker interface that acts as its device model key,
 * and a decorator with a static builder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Commands
{
    /// <summary>
    /// Device model key of the TeachPrepare command.
    /// </summary>
    public interface ITeachPrepareCommand : IDeviceCommand
    {
    }

    public class TeachPrepareCommand : CommandDecoratorBase, ITeachPrepareCommand
    {
        public TeachPrepareCommand(IDeviceCommand command) : base(command)
        {
        }

        /// <summary>
        /// Unlike its sibling teach commands, this builder targets variable A9 and sets no value
        /// and no user notification.
        /// </summary>
        public static IDeviceCommandBuilder GetBuilder()
        {
            var builder = new DeviceCommandBuilder<TeachPrepareCommand>()
                .WithVariableId("A9")
                .WithTitle("Teach prepare");
            return builder;
        }
    }
}
