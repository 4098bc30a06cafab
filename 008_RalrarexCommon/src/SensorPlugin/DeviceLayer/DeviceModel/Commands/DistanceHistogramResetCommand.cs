/*
 * Part of the histogram resets on V_LorsavoCommands, where the distance histogram uses 16 and the
 * exposure reserve histogram uses 17.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.Histograms
{
    /// <summary>
    /// Decorates a device command. GetBuilder writes code 16 to V_LorsavoCommands and notifies the
    /// user.
    /// </summary>
    public class DistanceHistogramResetCommand : CommandDecoratorBase, IDistanceHistogramResetCommand
    {
        public DistanceHistogramResetCommand(IDeviceCommand command) : base(command)
        {
        }

        public static IDeviceCommandBuilder GetBuilder()
        {
            // MeasurementHistogramResetCommand builds the same variable and value 16 and
            // implements the same IDistanceHistogramResetCommand interface, so only the class and
            // the title differ.
            return new DeviceCommandBuilder<DistanceHistogramResetCommand>()
                .WithTitle("Distance histogram reset")
                .WithValue(16)
                .WithVariableId("V_LorsavoCommands")
                .WithUserNotify();
        }
    }
}
