/*
 * Wraps a NumericSignal as the measurement signal under IMeasurementNumericSignal. The builder is
 * returned as INumericSignalBuilder with Title and Id set in an object initializer.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement
{
    public class MeasurementNumericSignal : NumericSignalDecoratorBase, IMeasurementNumericSignal
    {
        public MeasurementNumericSignal(NumericSignal signal) : base(signal) { }

        /// <summary>
        /// Each call constructs a new builder, so the preset values are never shared.
        /// </summary>
        public static INumericSignalBuilder GetBuilder() => new NumericSignalBuilder<MeasurementNumericSignal>()
        {
            Title = "Measurement",
            Id = "PI_ProcessDataIn_SubIndex5"
        };
    }
}
