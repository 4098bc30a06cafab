using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;

/// <summary>
/// The measurement value of channel X1 of a multi-channel module: process data in, sub-index 2.
/// </summary>
public class MeasurementValueX1Signal(NumericSignal numericSignal) : NumericSignalDecoratorBase(numericSignal), IMeasurementValueX1Signal
{
    public static IDeviceSignalBuilder GetBuilder()
    {
        return new NumericSignalBuilder<MeasurementValueX1Signal>()
            .WithId("PI_ProcessDataIn_SubIndex2")
            .WithTitle("Measurement value X1");
    }
}
