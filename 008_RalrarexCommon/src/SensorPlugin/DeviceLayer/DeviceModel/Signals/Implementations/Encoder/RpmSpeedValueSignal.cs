using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Encoder;

/// <summary>
/// The speed of a rotary encoder in revolutions per minute (the manufacturer object 2118h the
/// plugins name).
/// </summary>
public class RpmSpeedValueSignal(NumericSignal numericSignal) : NumericSignalDecoratorBase(numericSignal), IRpmSpeedValueSignal
{
    public static IDeviceSignalBuilder GetBuilder()
    {
        return new NumericSignalBuilder<RpmSpeedValueSignal>()
            .WithId("2118_Speed (rpm)")
            .WithTitle("Speed")
            .WithUnit(Unit.RoundsPerMin);
    }
}
