using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.SscCounters
{
    /// <summary>
    /// Command to reset counter for SP 3
    /// </summary>
    public class Ssc3CounterResetCommand : CommandDecoratorBase, ISsc3CounterResetCommand
    {
        /// <summary>
        /// Constructor for <see cref="Ssc3CounterResetCommand"/>
        /// </summary>
        /// <param name="command">Command</param>
        public Ssc3CounterResetCommand(IDeviceCommand command) : base(command)
        {
        }

        /// <summary>
        /// Returns instance of <see cref="IDeviceCommandBuilder"/> for <see cref="ISsc3CounterResetCommand"/>
        /// </summary>
        public static IDeviceCommandBuilder GetBuilder()
        {
            // BuilderContainer finds this builder by reflection through the static GetBuilder
            // method. At build time the command writes 14 to the variable given here, and because
            // user notification is on it is wrapped in a NotifyingDeviceCommand.
            return new DeviceCommandBuilder<Ssc3CounterResetCommand>()
                .WithValue(14)
                .WithVariableId("V_LorsavoCommands")
                .WithTitle("SSC 3 counter reset")
                .WithUserNotify();
        }
    }
}
