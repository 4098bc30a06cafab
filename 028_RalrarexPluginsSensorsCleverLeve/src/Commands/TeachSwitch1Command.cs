/*
 * Defines the teach command for the first switch: a marker interface used as its device model key,
 * and a decorator whose builder describes the write.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Commands
{
    /// <summary>
    /// Device model key of the TeachSwitch1 command.
    /// </summary>
    public interface ITeachSwitch1Command : IDeviceCommand
    {
    }

    public class TeachSwitch1Command : CommandDecoratorBase, ITeachSwitch1Command
    {
        public TeachSwitch1Command(IDeviceCommand command) : base(command)
        {
        }

        /// <summary>
        /// Writes value 161 to V_SystemCommand. Its title is the same as the second switch's
        /// command, so only the value and the type key tell the two apart.
        /// </summary>
        public static IDeviceCommandBuilder GetBuilder()
        {
            var builder = new DeviceCommandBuilder<TeachSwitch1Command>()
                .WithVariableId("V_SystemCommand")
                .WithValue(161)
                .WithTitle("Teach medium")
                .WithUserNotify();
            return builder;
        }
    }
}
