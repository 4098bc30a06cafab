/*
 * Presents one numeric signal as peak 1's distance in millimeters, shown as whole numbers, through
 * a builder that fixes its title, unit, format and process-data id.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Peak.Distance;

public class Peak1DistanceSignal : NumericSignalDecoratorBase, IPeak1DistanceSignal
{
    public Peak1DistanceSignal(Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric.NumericSignal signal) : base(signal)
    {
    }


    /// <summary>
    /// Distance ids take even sub-indices, 10 minus 2n for peak n, so peak 1 gets 8, directly above
    /// its amplitude at 7; unlike the amplitude builders, this one sets an integer format.
    /// </summary>
    public static INumericSignalBuilder GetBuilder() => new NumericSignalBuilder<Peak1DistanceSignal>
    {
        Title = "Distance",
        Id = "PI_ProcessDataIn_Distance_SubIndex8",
        Unit = Unit.Millimeter,
        NumberFormat = NumberFormat.Integer
    };
}
