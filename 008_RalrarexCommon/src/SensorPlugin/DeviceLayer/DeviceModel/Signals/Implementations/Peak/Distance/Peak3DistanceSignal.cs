/*
 * Presents one numeric signal as peak 3's distance in millimeters, shown as whole numbers; the
 * constructor only forwards the wrapped signal to the base decorator.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Peak.Distance;

public class Peak3DistanceSignal : NumericSignalDecoratorBase, IPeak3DistanceSignal
{
    public Peak3DistanceSignal(Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric.NumericSignal signal) : base(signal)
    {
    }


    /// <summary>
    /// Sub-index 4 is 10 minus 2 times 3, directly above peak 3's amplitude at 3; each call builds
    /// a fresh builder with the same title, unit, format and id.
    /// </summary>
    public static INumericSignalBuilder GetBuilder() => new NumericSignalBuilder<Peak3DistanceSignal>
    {
        Title = "Distance",
        Id = "PI_ProcessDataIn_Distance_SubIndex4",
        Unit = Unit.Millimeter,
        NumberFormat = NumberFormat.Integer
    };
}
