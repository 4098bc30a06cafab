using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static2Point.SetPoint2
{
    /// <summary>
    /// Command for teaching a SP 2 TP 2 teach
    /// </summary>
    public class TeachSp2Tp2Command : CommandDecoratorBase, ITeachSp2Tp2Command
    {
        /// <summary>
        /// Constructor for <see cref="TeachSp2Tp2Command"/>
        /// </summary>
        /// <param name="command">Command</param>
        public TeachSp2Tp2Command(IDeviceCommand command) : base(command)
        {
        }

        /// <summary>
        /// Returns instance of <see cref="IDeviceCommandBuilder"/> for <see cref="ITeachSp2Tp2Command"/>
        /// </summary>
        public static IDeviceCommandBuilder GetBuilder()
        {
            // The order of the With calls does not matter, because each one only sets a builder
            // property. When Build runs, 70 is written to the system command variable and the user
            // is notified afterwards.
            return new DeviceCommandBuilder<TeachSp2Tp2Command>()
                .WithVariableId("V_SystemCommand")
                .WithValue(70)
                .WithTitle("Teach TP 2")
                .WithUserNotify();
        }
    }
}
