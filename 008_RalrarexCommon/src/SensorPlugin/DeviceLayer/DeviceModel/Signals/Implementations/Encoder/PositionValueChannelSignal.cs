using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Encoder;

/// <summary>
/// The position of channel 1 of a multi-sensor encoder (object 6020h sub-index 1 of CiA 406).
/// </summary>
public class PositionValueChannelSignal(NumericSignal numericSignal) : NumericSignalDecoratorBase(numericSignal), IPositionValueChannelSignal
{
    public static IDeviceSignalBuilder GetBuilder()
    {
        return new NumericSignalBuilder<PositionValueChannelSignal>()
            .WithId("6020_01_Position value channel 1")
            .WithTitle("Position (channel 1)");
    }
}
