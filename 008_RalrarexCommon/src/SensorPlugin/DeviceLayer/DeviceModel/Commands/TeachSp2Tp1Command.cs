using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static2Point.SetPoint2
{
    /// <summary>
    /// Command for teaching a SP 2 TP 1 teach
    /// </summary>
    public class TeachSp2Tp1Command : CommandDecoratorBase, ITeachSp2Tp1Command
    {
        /// <summary>
        /// Constructor for <see cref="TeachSp2Tp1Command"/>
        /// </summary>
        /// <param name="command">Command</param>
        public TeachSp2Tp1Command(IDeviceCommand command) : base(command)
        {
        }

        /// <summary>
        /// Returns instance of <see cref="IDeviceCommandBuilder"/> for <see cref="ITeachSp2Tp1Command"/>
        /// </summary>
        public static IDeviceCommandBuilder GetBuilder()
        {
            // The order of the With calls does not matter, because each one only sets a builder
            // property. When Build runs, 69 is written to the system command variable and the user
            // is notified afterwards.
            return new DeviceCommandBuilder<TeachSp2Tp1Command>()
                .WithVariableId("V_SystemCommand")
                .WithValue(69)
                .WithTitle("Teach TP 1")
                .WithUserNotify();
        }
    }
}
