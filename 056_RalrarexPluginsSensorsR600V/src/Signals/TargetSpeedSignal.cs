/*
 * Defines the target speed as a numeric signal in meters per second, formatted as an integer and
 * tagged with ISpeedSignal.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.R600V.Signals
{
    public class TargetSpeedSignal : NumericSignalDecoratorBase, ISpeedSignal
    {
        public TargetSpeedSignal(NumericSignal numericSignal) : base(numericSignal)
        {
        }

        /// <summary>
        /// The factor of 0.001 matches the distance signal's factor. If it multiplies the raw
        /// integer, a raw 250 becomes 0.25 m/s, and a negative raw value keeps its sign.
        /// </summary>
        public static IDeviceSignalBuilder GetBuilder() =>
            new NumericSignalBuilder<TargetSpeedSignal>()
                .WithId("Target_Speed")
                .WithNumberFormat(NumberFormat.Integer)
                .WithTitle("Speed")
                .WithFactor(0.001)
                .WithUnit(Unit.MeterPerSecond);
    }
}
