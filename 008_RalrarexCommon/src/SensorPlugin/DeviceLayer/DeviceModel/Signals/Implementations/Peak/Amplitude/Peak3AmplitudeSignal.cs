/*
 * Presents one numeric signal as peak 3's amplitude in decibels; the constructor only forwards the
 * wrapped signal to the base decorator.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Peak.Amplitude;

public class Peak3AmplitudeSignal : NumericSignalDecoratorBase, IPeak3AmplitudeSignal
{
    public Peak3AmplitudeSignal(Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric.NumericSignal signal) : base(signal)
    {
    }


    /// <summary>
    /// Sub-index 3 is 9 minus 2 times 3, just below peak 3's distance at 4; the id, not the shared
    /// title, separates this peak from the others.
    /// </summary>
    public static INumericSignalBuilder GetBuilder() => new NumericSignalBuilder<Peak3AmplitudeSignal>
    {
        Title = "Amplitude",
        Id = "PI_ProcessDataIn_Distance_SubIndex3",
        Unit = Unit.Decibel
    };
}
