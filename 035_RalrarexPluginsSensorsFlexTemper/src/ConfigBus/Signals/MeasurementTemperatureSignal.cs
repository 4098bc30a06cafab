/*
 * Wraps a numeric signal as a measurement-value signal whose builder gives it the id
 * "MeasurementTemperature" and the title "Temperature", adding identity and the marker interface
 * to the wrapped signal.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Signals;

public class MeasurementTemperatureSignal : NumericSignalDecoratorBase, IMeasurementValueSignal
{
    public MeasurementTemperatureSignal(NumericSignal numericSignal) : base(numericSignal)
    {
    }

    public static IDeviceSignalBuilder GetBuilder() =>
        new NumericSignalBuilder<MeasurementTemperatureSignal>()
            .WithId("MeasurementTemperature")
            .WithTitle("Temperature");
}
