using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.AnalogOutput
{
    /// <summary>
    /// Command for teaching analog output min distance
    /// </summary>
    public class TeachAnalogOutputMinDistanceCommand : CommandDecoratorBase, ITeachAnalogOutputMinDistanceCommand
    {
        /// <summary>
        /// Constructor for <see cref="TeachAnalogOutputMinDistanceCommand"/>
        /// </summary>
        /// <param name="command">Command</param>
        public TeachAnalogOutputMinDistanceCommand(IDeviceCommand command) : base(command)
        {
        }

        /// <summary>
        /// Returns instance of <see cref="IDeviceCommandBuilder"/> for <see cref="ITeachAnalogOutputMinDistanceCommand"/>
        /// </summary>
        public static IDeviceCommandBuilder GetBuilder()
        {
            // The object initializer sets the same builder properties as the fluent With calls
            // used elsewhere. The result is identical: 84 is written to the command variable and
            // the command is wrapped in a NotifyingDeviceCommand.
            return new DeviceCommandBuilder<TeachAnalogOutputMinDistanceCommand>()
            {
                Title = "Distance @AnalogMin teach",
                Value = 84,
                VariableId = "V_LorsavoCommands",
                WithUserNotify = true
            };
        }
    }
}
