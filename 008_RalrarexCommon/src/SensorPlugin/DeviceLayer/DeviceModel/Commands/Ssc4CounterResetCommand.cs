using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.SscCounters
{
    /// <summary>
    /// Command to reset counter for SP 4
    /// </summary>
    public class Ssc4CounterResetCommand : CommandDecoratorBase, ISsc4CounterResetCommand
    {
        /// <summary>
        /// Constructor for <see cref="Ssc4CounterResetCommand"/>
        /// </summary>
        /// <param name="command">Command</param>
        public Ssc4CounterResetCommand(IDeviceCommand command) : base(command)
        {
        }

        /// <summary>
        /// Returns instance of <see cref="IDeviceCommandBuilder"/> for <see cref="ISsc4CounterResetCommand"/>
        /// </summary>
        public static IDeviceCommandBuilder GetBuilder()
        {
            // BuilderContainer finds this builder by reflection through the static GetBuilder
            // method. At build time the command writes 15 to the variable given here, and because
            // user notification is on it is wrapped in a NotifyingDeviceCommand.
            return new DeviceCommandBuilder<Ssc4CounterResetCommand>()
                .WithVariableId("V_LorsavoCommands")
                .WithValue(15)
                .WithTitle("SSC 4 counter reset")
                .WithUserNotify();
        }
    }
}
