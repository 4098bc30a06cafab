/*
 * Produces the same write as DistanceHistogramResetCommand, with the same interface, variable and
 * value 16, under the title "Measurement histogram reset".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.Histograms
{
    /// <summary>
    /// Decorates a device command and implements IDistanceHistogramResetCommand. GetBuilder writes
    /// code 16 to V_LorsavoCommands and notifies the user.
    /// </summary>
    public class MeasurementHistogramResetCommand : CommandDecoratorBase, IDistanceHistogramResetCommand
    {
        public MeasurementHistogramResetCommand(IDeviceCommand command) : base(command)
        {
        }

        public static IDeviceCommandBuilder GetBuilder()
        {
            // Because both classes implement IDistanceHistogramResetCommand, a check for that
            // interface cannot tell them apart, and only the concrete class and the title can.
            return new DeviceCommandBuilder<MeasurementHistogramResetCommand>()
                .WithTitle("Measurement histogram reset")
                .WithValue(16)
                .WithVariableId("V_LorsavoCommands")
                .WithUserNotify();
        }
    }
}
