/*
 * Wraps a NumericSignal as the measurement value signal under IMeasurementValueSignal. A fluent
 * builder presets Id and title, and all numeric behavior is forwarded to the wrapped instance.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement
{
    public class MeasurementValueSignal : NumericSignalDecoratorBase, IMeasurementValueSignal
    {
        public MeasurementValueSignal(NumericSignal numericSignal) : base(numericSignal) { }

        /// <summary>
        /// Returns a fresh builder per call; no number format is preset here.
        /// </summary>
        public static IDeviceSignalBuilder GetBuilder()
        {
            return new NumericSignalBuilder<MeasurementValueSignal>()
                       .WithId("PI_ProcessDataIn_SubIndex1")
                       .WithTitle("Measurement value");
        }
    }
}
