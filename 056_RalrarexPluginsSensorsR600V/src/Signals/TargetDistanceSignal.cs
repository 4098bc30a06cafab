/*
 * Defines the target distance as a numeric signal in meters, formatted as an integer and tagged
 * with IDistanceSignal.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.R600V.Signals
{
    public class TargetDistanceSignal : NumericSignalDecoratorBase, IDistanceSignal
    {
        public TargetDistanceSignal(NumericSignal numericSignal) : base(numericSignal)
        {
        }

        /// <summary>
        /// The factor of 0.001 is paired with the meter unit. If the factor multiplies the raw
        /// integer, a raw 1500 becomes 1.5 m.
        /// </summary>
        public static IDeviceSignalBuilder GetBuilder() =>
            new NumericSignalBuilder<TargetDistanceSignal>()
                .WithId("Target_Distance")
                .WithNumberFormat(NumberFormat.Integer)
                .WithTitle("Distance")
                .WithFactor(0.001)
                .WithUnit(Unit.Meter);
    }
}
