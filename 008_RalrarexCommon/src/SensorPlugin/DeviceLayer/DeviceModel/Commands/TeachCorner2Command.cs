using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.Corner
{
    /// <summary>
    /// Command for teaching a corner 2
    /// </summary>
    public class TeachCorner2Command : CommandDecoratorBase, ITeachCorner2Command
    {
        /// <summary>
        /// Constructor for <see cref="TeachCorner2Command"/>
        /// </summary>
        /// <param name="command">Command</param>
        public TeachCorner2Command(IDeviceCommand command) : base(command)
        {
        }

        /// <summary>
        /// Returns instance of <see cref="IDeviceCommandBuilder"/> for <see cref="ITeachCorner2Command"/>
        /// </summary>
        public static IDeviceCommandBuilder GetBuilder()
        {
            // The order of the With calls does not matter, because each one only sets a builder
            // property. When Build runs, 81 is written to the named variable and the user is
            // notified afterwards.
            return new DeviceCommandBuilder<TeachCorner2Command>()
                .WithTitle("Corner 2 teach")
                .WithValue(81)
                .WithVariableId("V_LorsavoCommand")
                .WithUserNotify();
        }
    }
}
