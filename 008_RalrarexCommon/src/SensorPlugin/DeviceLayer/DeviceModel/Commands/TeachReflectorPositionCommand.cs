using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.Misc
{
    /// <summary>
    /// Command for teaching reflector position
    /// </summary>
    public class TeachReflectorPositionCommand : CommandDecoratorBase, ITeachReflectorPositionCommand
    {
        /// <summary>
        /// Constructor for <see cref="TeachReflectorPositionCommand"/>
        /// </summary>
        /// <param name="command">Command</param>
        public TeachReflectorPositionCommand(IDeviceCommand command) : base(command)
        {
        }

        /// <summary>
        /// Returns instance of <see cref="IDeviceCommandBuilder"/> for <see cref="ITeachReflectorPositionCommand"/>
        /// </summary>
        public static IDeviceCommandBuilder GetBuilder()
        {
            // The object initializer sets the same builder properties as the fluent With calls.
            // When executed, 112 is written to the command variable, and the command is wrapped so
            // the user is notified afterwards.
            return new DeviceCommandBuilder<TeachReflectorPositionCommand>()
            {
                Title = "Reflector pos. teach",
                Value = 112,
                VariableId = "V_LorsavoCommands",
                WithUserNotify = true
            };
        }
    }
}
