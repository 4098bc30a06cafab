using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;

/// <summary>
/// The measurement value of channel X3 of a multi-channel module: process data in, sub-index 4.
/// </summary>
public class MeasurementValueX3Signal(NumericSignal numericSignal) : NumericSignalDecoratorBase(numericSignal), IMeasurementValueX3Signal
{
    public static IDeviceSignalBuilder GetBuilder()
    {
        return new NumericSignalBuilder<MeasurementValueX3Signal>()
            .WithId("PI_ProcessDataIn_SubIndex4")
            .WithTitle("Measurement value X3");
    }
}
