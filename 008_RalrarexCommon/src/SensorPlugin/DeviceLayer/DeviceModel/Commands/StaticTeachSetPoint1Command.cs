using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint1
{
    /// <summary>
    /// Command for teaching a static switchpoint 1
    /// </summary>
    public class StaticTeachSetPoint1Command : CommandDecoratorBase, IStaticTeachSetPoint1Command
    {
        /// <summary>
        /// Constructor for <see cref="StaticTeachSetPoint1Command"/>
        /// </summary>
        /// <param name="command">Command</param>
        public StaticTeachSetPoint1Command(IDeviceCommand command) : base(command)
        {
        }

        /// <summary>
        /// Returns instance of <see cref="IDeviceCommandBuilder"/> for <see cref="IStaticTeachSetPoint1Command"/>
        /// </summary>
        public static IDeviceCommandBuilder GetBuilder()
        {
            // The order of the With calls does not matter, because each one only sets a builder
            // property. Nothing is sent until Build runs, and then 65 is written to the system
            // command variable with a user notification.
            return new DeviceCommandBuilder<StaticTeachSetPoint1Command>()
                .WithTitle("SP 1 teach")
                .WithValue(65)
                .WithVariableId("V_SystemCommand")
                .WithUserNotify();
        }
    }
}
