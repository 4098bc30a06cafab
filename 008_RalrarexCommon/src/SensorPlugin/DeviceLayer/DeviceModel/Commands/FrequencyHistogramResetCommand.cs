using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.Histograms
{
    /// <summary>
    /// Decorates a device command. GetBuilder writes code 17 to the variable V_LorsavoCommand and
    /// notifies the user.
    /// </summary>
    public class FrequencyHistogramResetCommand : CommandDecoratorBase, IFrequencyHistogramResetCommand
    {
        public FrequencyHistogramResetCommand(IDeviceCommand command) : base(command)
        {
        }

        /// <summary>
        /// The variable id here is V_LorsavoCommand, written without the trailing "s".
        /// </summary>
        public static IDeviceCommandBuilder GetBuilder()
        {
            return new DeviceCommandBuilder<FrequencyHistogramResetCommand>()
                .WithTitle("Frequency histogram reset")
                .WithValue(17)
                .WithVariableId("V_LorsavoCommand")
                .WithUserNotify();
        }
    }
}
