/*
 * Wraps a numeric signal as a measurement-value signal whose builder gives it the id
 * "MeasurementmV" and the title "mV", adding identity and the marker interface to the wrapped
 * signal.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Signals;

public class MeasurementMvSignal : NumericSignalDecoratorBase, IMeasurementValueSignal
{
    public MeasurementMvSignal(NumericSignal numericSignal) : base(numericSignal)
    {
    }

    public static IDeviceSignalBuilder GetBuilder() =>
        new NumericSignalBuilder<MeasurementMvSignal>()
            .WithId("MeasurementmV")
            .WithTitle("mV");
}
