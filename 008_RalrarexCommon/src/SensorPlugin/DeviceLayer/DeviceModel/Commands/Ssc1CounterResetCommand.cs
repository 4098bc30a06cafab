/*
 * Wraps a device command and supplies a builder for the "SSC 1 counter reset" on
 * V_LorsavoCommands, the only counter reset among these commands.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.SscCounters
{
    /// <summary>
    /// Decorates a device command. GetBuilder writes code 12 to V_LorsavoCommands and notifies the
    /// user.
    /// </summary>
    public class Ssc1CounterResetCommand : CommandDecoratorBase, ISsc1CounterResetCommand
    {
        public Ssc1CounterResetCommand(IDeviceCommand command) : base(command)
        {
        }

        public static IDeviceCommandBuilder GetBuilder()
        {
            // No other builder here shares code 12, and the chain is otherwise identical to the
            // condition-data reset builders.
            return new DeviceCommandBuilder<Ssc1CounterResetCommand>()
                .WithTitle("SSC 1 counter reset")
                .WithValue(12)
                .WithVariableId("V_LorsavoCommands")
                .WithUserNotify();
        }
    }
}
