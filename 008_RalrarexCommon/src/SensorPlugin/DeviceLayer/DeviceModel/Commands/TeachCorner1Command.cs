using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.Corner
{
    /// <summary>
    /// Command for teaching a corner 1
    /// </summary>
    public class TeachCorner1Command : CommandDecoratorBase, ITeachCorner1Command
    {
        /// <summary>
        /// Constructor for <see cref="TeachCorner1Command"/>
        /// </summary>
        /// <param name="command">Command</param>
        public TeachCorner1Command(IDeviceCommand command) : base(command)
        {
        }

        /// <summary>
        /// Returns instance of <see cref="IDeviceCommandBuilder"/> for <see cref="ITeachCorner1Command"/>
        /// </summary>
        public static IDeviceCommandBuilder GetBuilder()
        {
            // The order of the With calls does not matter, because each one only sets a builder
            // property. When Build runs, 80 is written to the named variable and the user is
            // notified afterwards.
            return new DeviceCommandBuilder<TeachCorner1Command>()
                .WithTitle("Corner 1 teach")
                .WithValue(80)
                .WithVariableId("V_LorsavoCommand")
                .WithUserNotify();
        }
    }
}
