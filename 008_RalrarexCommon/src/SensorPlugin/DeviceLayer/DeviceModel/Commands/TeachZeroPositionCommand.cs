using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.Misc
{
    /// <summary>
    /// Command for teaching zero position
    /// </summary>
    public class TeachZeroPositionCommand : CommandDecoratorBase, ITeachZeroPositionCommand
    {
        /// <summary>
        /// Constructor for <see cref="TeachZeroPositionCommand"/>
        /// </summary>
        /// <param name="command">Command</param>
        public TeachZeroPositionCommand(IDeviceCommand command) : base(command)
        {
        }

        /// <summary>
        /// Returns instance of <see cref="IDeviceCommandBuilder"/> for <see cref="ITeachZeroPositionCommand"/>
        /// </summary>
        public static IDeviceCommandBuilder GetBuilder()
        {
            // The object initializer sets the same builder properties as the fluent With calls.
            // When executed, 208 is written to the command variable, and the user is notified
            // after the command runs.
            return new DeviceCommandBuilder<TeachZeroPositionCommand>()
            {
                VariableId = "V_LorsavoCommands",
                Value = 208,
                Title = "Teach zero position",
                WithUserNotify = true
            };
        }
    }
}
