using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands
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
            return new CommandBuilder<FrequencyHistogramResetCommand>()
                .WithTitle("Frequency histogram reset")
                .WithValue(17)
                .WithVariableId("V_LorsavoCommand")
                .WithUserNotify();
        }
    }
}
