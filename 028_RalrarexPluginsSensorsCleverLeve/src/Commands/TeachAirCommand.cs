/*
 * Defines the teach-air device command: a marker interface that serves as its device model key,
 * and a decorator whose static builder describes how the command is sent.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Commands
{
    /// <summary>
    /// Device model key of the TeachAir command.
    /// </summary>
    public interface ITeachAirCommand : IDeviceCommand
    {
    }

    public class TeachAirCommand : CommandDecoratorBase, ITeachAirCommand
    {
        public TeachAirCommand(IDeviceCommand command) : base(command)
        {
        }

        /// <summary>
        /// Writes value 160 to V_SystemCommand and asks for user notification. The other teach
        /// commands use the same variable with values 161 to 164.
        /// </summary>
        public static IDeviceCommandBuilder GetBuilder()
        {
            var builder = new DeviceCommandBuilder<TeachAirCommand>()
                .WithVariableId("V_SystemCommand")
                .WithValue(160)
                .WithTitle("Teach air")
                .WithUserNotify();
            return builder;
        }
    }
}
