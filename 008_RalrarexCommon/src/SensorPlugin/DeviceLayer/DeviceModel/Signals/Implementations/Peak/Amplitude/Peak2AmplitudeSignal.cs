/*
 * Presents one numeric signal as peak 2's amplitude in decibels; the constructor only forwards the
 * wrapped signal to the base decorator.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Peak.Amplitude;

public class Peak2AmplitudeSignal : NumericSignalDecoratorBase, IPeak2AmplitudeSignal
{
    public Peak2AmplitudeSignal(Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric.NumericSignal signal) : base(signal)
    {
    }


    /// <summary>
    /// Sub-index 5 is 9 minus 2 times 2, just below peak 2's distance at 6, so both values of a
    /// peak sit next to each other.
    /// </summary>
    public static INumericSignalBuilder GetBuilder() => new NumericSignalBuilder<Peak2AmplitudeSignal>
    {
        Title = "Amplitude",
        Id = "PI_ProcessDataIn_Distance_SubIndex5",
        Unit = Unit.Decibel
    };
}
