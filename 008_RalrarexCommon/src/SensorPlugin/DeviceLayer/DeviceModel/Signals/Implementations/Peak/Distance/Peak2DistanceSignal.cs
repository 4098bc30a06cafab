/*
 * Presents one numeric signal as peak 2's distance in millimeters, shown as whole numbers; the
 * constructor only forwards the wrapped signal to the base decorator.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Peak.Distance;

public class Peak2DistanceSignal : NumericSignalDecoratorBase, IPeak2DistanceSignal
{
    public Peak2DistanceSignal(Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric.NumericSignal signal) : base(signal)
    {
    }


    /// <summary>
    /// Sub-index 6 is 10 minus 2 times 2, directly above peak 2's amplitude at 5; the shared
    /// "Distance" title does not tell peaks apart, only the id does.
    /// </summary>
    public static INumericSignalBuilder GetBuilder() => new NumericSignalBuilder<Peak2DistanceSignal>
    {
        Title = "Distance",
        Id = "PI_ProcessDataIn_Distance_SubIndex6",
        Unit = Unit.Millimeter,
        NumberFormat = NumberFormat.Integer
    };
}
