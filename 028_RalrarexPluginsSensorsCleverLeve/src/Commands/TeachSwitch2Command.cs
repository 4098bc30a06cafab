/*
 * Defines the teach command for the second switch: a marker interface serving as its device model
 * key, and a decorator whose builder describes the write.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Commands
{
    /// <summary>
    /// Device model key of the TeachSwitch2 command.
    /// </summary>
    public interface ITeachSwitch2Command : IDeviceCommand
    {
    }

    public class TeachSwitch2Command : CommandDecoratorBase, ITeachSwitch2Command
    {
        public TeachSwitch2Command(IDeviceCommand command) : base(command)
        {
        }

        /// <summary>
        /// Writes value 162 to V_SystemCommand. Its title is the same as the first switch's
        /// command, so only the value and the type key distinguish them.
        /// </summary>
        public static IDeviceCommandBuilder GetBuilder()
        {
            var builder = new DeviceCommandBuilder<TeachSwitch2Command>()
                .WithVariableId("V_SystemCommand")
                .WithValue(162)
                .WithTitle("Teach medium")
                .WithUserNotify();
            return builder;
        }
    }
}
