/*
 * Presents one numeric signal as peak 4's distance in millimeters, shown as whole numbers; the
 * constructor only forwards the wrapped signal to the base decorator.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Peak.Distance;

public class Peak4DistanceSignal : NumericSignalDecoratorBase, IPeak4DistanceSignal
{
    public Peak4DistanceSignal(Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric.NumericSignal signal) : base(signal)
    {
    }


    /// <summary>
    /// Sub-index 2 is 10 minus 2 times 4, directly above peak 4's amplitude at 1, so peak 4 holds
    /// the two lowest sub-indices of this group.
    /// </summary>
    public static INumericSignalBuilder GetBuilder() => new NumericSignalBuilder<Peak4DistanceSignal>
    {
        Title = "Distance",
        Id = "PI_ProcessDataIn_Distance_SubIndex2",
        Unit = Unit.Millimeter,
        NumberFormat = NumberFormat.Integer
    };
}
