/*
 * Defines the target confidence as a numeric signal, formatted as an integer percentage and tagged
 * with IConfidenceSignal.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.R600V.Signals
{
    public class TargetConfidenceSignal : NumericSignalDecoratorBase, IConfidenceSignal
    {
        public TargetConfidenceSignal(NumericSignal numericSignal) : base(numericSignal)
        {
        }

        /// <summary>
        /// Unlike the distance and speed signals, this builder sets no factor. The ID string
        /// Target_Confidence identifies the signal, and Confidence is the title shown for it.
        /// </summary>
        public static IDeviceSignalBuilder GetBuilder() =>
            new NumericSignalBuilder<TargetConfidenceSignal>()
                .WithId("Target_Confidence")
                .WithNumberFormat(NumberFormat.Integer)
                .WithTitle("Confidence")
                .WithUnit(Unit.Percentage);
    }
}
