using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;

/// <summary>
/// The measurement value of channel X0 of a multi-channel module: process data in, sub-index 1.
/// </summary>
public class MeasurementValueX0Signal(NumericSignal numericSignal) : NumericSignalDecoratorBase(numericSignal), IMeasurementValueX0Signal
{
    public static IDeviceSignalBuilder GetBuilder()
    {
        return new NumericSignalBuilder<MeasurementValueX0Signal>()
            .WithId("PI_ProcessDataIn_SubIndex1")
            .WithTitle("Measurement value X0");
    }
}
