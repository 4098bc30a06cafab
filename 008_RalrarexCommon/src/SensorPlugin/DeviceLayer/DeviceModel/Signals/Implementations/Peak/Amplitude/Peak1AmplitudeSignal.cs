/*
 * Presents one numeric signal as peak 1's amplitude in decibels; the constructor only forwards the
 * wrapped signal to the base decorator.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Peak.Amplitude;

public class Peak1AmplitudeSignal : NumericSignalDecoratorBase, IPeak1AmplitudeSignal
{
    public Peak1AmplitudeSignal(Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric.NumericSignal signal) : base(signal)
    {
    }


    /// <summary>
    /// Sub-index 7 is 9 minus 2 times 1, just below peak 1's distance at 8; the shared "Amplitude"
    /// title does not tell peaks apart, only the id does.
    /// </summary>
    public static INumericSignalBuilder GetBuilder() => new NumericSignalBuilder<Peak1AmplitudeSignal>
    {
        Title = "Amplitude",
        Id = "PI_ProcessDataIn_Distance_SubIndex7",
        Unit = Unit.Decibel
    };
}
