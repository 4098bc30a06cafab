using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint2
{
    /// <summary>
    /// Command for teaching a static switchpoint 2
    /// </summary>
    public class StaticTeachSetPoint2Command : CommandDecoratorBase, IStaticTeachSetPoint2Command
    {
        /// <summary>
        /// Constructor for <see cref="StaticTeachSetPoint2Command"/>
        /// </summary>
        /// <param name="command">Command</param>
        public StaticTeachSetPoint2Command(IDeviceCommand command) : base(command)
        {
        }

        /// <summary>
        /// Returns instance of <see cref="IDeviceCommandBuilder"/> for <see cref="IStaticTeachSetPoint2Command"/>
        /// </summary>
        public static IDeviceCommandBuilder GetBuilder()
        {
            // The order of the With calls does not matter, because each one only sets a builder
            // property. Nothing is sent until Build runs, and then 66 is written to the system
            // command variable with a user notification.
            return new DeviceCommandBuilder<StaticTeachSetPoint2Command>()
                .WithVariableId("V_SystemCommand")
                .WithValue(66)
                .WithTitle("SP 2 teach")
                .WithUserNotify();
        }
    }
}
