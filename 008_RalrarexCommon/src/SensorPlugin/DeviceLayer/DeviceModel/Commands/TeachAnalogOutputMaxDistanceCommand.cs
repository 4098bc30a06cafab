using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.AnalogOutput
{
    /// <summary>
    /// Command for teaching analog output max distance
    /// </summary>
    public class TeachAnalogOutputMaxDistanceCommand : CommandDecoratorBase, ITeachAnalogOutputMaxDistanceCommand
    {
        /// <summary>
        /// Constructor for <see cref="TeachAnalogOutputMaxDistanceCommand"/>
        /// </summary>
        /// <param name="command">Command</param>
        public TeachAnalogOutputMaxDistanceCommand(IDeviceCommand command) : base(command)
        {
        }

        /// <summary>
        /// Returns instance of <see cref="IDeviceCommandBuilder"/> for <see cref="ITeachAnalogOutputMaxDistanceCommand"/>
        /// </summary>
        public static IDeviceCommandBuilder GetBuilder()
        {
            // The object initializer sets the same builder properties as the fluent With calls
            // used elsewhere. The result is identical: 85 is written to the command variable and
            // the command is wrapped in a NotifyingDeviceCommand.
            return new DeviceCommandBuilder<TeachAnalogOutputMaxDistanceCommand>()
            {
                Title = "Distance @AnalogMax teach",
                Value = 85,
                VariableId = "V_LorsavoCommands",
                WithUserNotify = true
            };
        }
    }
}
