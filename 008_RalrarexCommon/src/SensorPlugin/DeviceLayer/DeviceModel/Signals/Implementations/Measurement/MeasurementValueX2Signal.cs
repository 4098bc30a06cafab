using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;

/// <summary>
/// The measurement value of channel X2 of a multi-channel module: process data in, sub-index 3.
/// </summary>
public class MeasurementValueX2Signal(NumericSignal numericSignal) : NumericSignalDecoratorBase(numericSignal), IMeasurementValueX2Signal
{
    public static IDeviceSignalBuilder GetBuilder()
    {
        return new NumericSignalBuilder<MeasurementValueX2Signal>()
            .WithId("PI_ProcessDataIn_SubIndex3")
            .WithTitle("Measurement value X2");
    }
}
