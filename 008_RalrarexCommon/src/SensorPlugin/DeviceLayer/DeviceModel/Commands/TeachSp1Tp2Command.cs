using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static2Point.SetPoint1
{
    /// <summary>
    /// Command for teaching a SP 1 TP 2 teach
    /// </summary>
    public class TeachSp1Tp2Command : CommandDecoratorBase, ITeachSp1Tp2Command
    {
        /// <summary>
        /// Constructor for <see cref="TeachSp1Tp2Command"/>
        /// </summary>
        /// <param name="command">Command</param>
        public TeachSp1Tp2Command(IDeviceCommand command) : base(command)
        {
        }

        /// <summary>
        /// Returns instance of <see cref="IDeviceCommandBuilder"/> for <see cref="ITeachSp1Tp2Command"/>
        /// </summary>
        public static IDeviceCommandBuilder GetBuilder()
        {
            // The order of the With calls does not matter, because each one only sets a builder
            // property. When Build runs, 68 is written to the system command variable and the user
            // is notified afterwards.
            return new DeviceCommandBuilder<TeachSp1Tp2Command>()
                .WithVariableId("V_SystemCommand")
                .WithValue(68)
                .WithTitle("Teach TP 2")
                .WithUserNotify();
        }
    }
}
