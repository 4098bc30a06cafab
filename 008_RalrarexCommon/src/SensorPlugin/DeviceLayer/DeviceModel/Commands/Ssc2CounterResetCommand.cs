using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.SscCounters
{
    /// <summary>
    /// Command to reset counter for SP 2
    /// </summary>
    public class Ssc2CounterResetCommand : CommandDecoratorBase, ISsc2CounterResetCommand
    {
        /// <summary>
        /// Constructor for <see cref="Ssc2CounterResetCommand"/>
        /// </summary>
        /// <param name="command">Command</param>
        public Ssc2CounterResetCommand(IDeviceCommand command) : base(command)
        {
        }

        /// <summary>
        /// Returns instance of <see cref="IDeviceCommandBuilder"/> for <see cref="ISsc2CounterResetCommand"/>
        /// </summary>
        public static IDeviceCommandBuilder GetBuilder()
        {
            // BuilderContainer finds this builder by reflection through the static GetBuilder
            // method. At build time the command writes 13 to the variable given here, and because
            // user notification is on it is wrapped in a NotifyingDeviceCommand.
            return new DeviceCommandBuilder<Ssc2CounterResetCommand>()
                .WithVariableId("V_LorsavoCommands")
                .WithValue(13)
                .WithTitle("SSC 2 counter reset")
                .WithUserNotify();
        }
    }
}
