using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Peak.Distance;

/// <summary>
/// Peak 0's distance: sub-index 10, the first of the even sub-indices that count down as the peak
/// number rises (Peak1DistanceSignal takes 8).
/// </summary>
public class Peak0DistanceSignal : NumericSignalDecoratorBase, IPeak0DistanceSignal
{
    public Peak0DistanceSignal(NumericSignal signal) : base(signal)
    {
    }

    public static INumericSignalBuilder GetBuilder() => new NumericSignalBuilder<Peak0DistanceSignal>
    {
        Title = "Distance",
        Id = "PI_ProcessDataIn_Distance_SubIndex10",
        Unit = Unit.Millimeter,
        NumberFormat = NumberFormat.Integer
    };
}
