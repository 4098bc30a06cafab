/*
 * One of the histogram resets on V_LorsavoCommands, and its code sits directly after the distance
 * histogram's 16.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.Histograms
{
    /// <summary>
    /// Decorates a device command. GetBuilder writes code 17 to V_LorsavoCommands and notifies the
    /// user.
    /// </summary>
    public class ExposureReserveHistogramResetCommand : CommandDecoratorBase, IExposureReserveHistogramResetCommand
    {
        public ExposureReserveHistogramResetCommand(IDeviceCommand command) : base(command)
        {
        }

        public static IDeviceCommandBuilder GetBuilder()
        {
            // The title is shortened to "Exposure reserve hist. reset", and apart from it only the
            // value separates this builder from the other histogram resets.
            return new DeviceCommandBuilder<ExposureReserveHistogramResetCommand>()
                .WithTitle("Exposure reserve hist. reset")
                .WithValue(17)
                .WithVariableId("V_LorsavoCommands")
                .WithUserNotify();
        }
    }
}
