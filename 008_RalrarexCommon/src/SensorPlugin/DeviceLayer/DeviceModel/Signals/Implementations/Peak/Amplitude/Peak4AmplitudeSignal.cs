/*
 * Presents one numeric signal as peak 4's amplitude in decibels; the constructor only forwards the
 * wrapped signal to the base decorator.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Peak.Amplitude;

public class Peak4AmplitudeSignal : NumericSignalDecoratorBase, IPeak4AmplitudeSignal
{
    public Peak4AmplitudeSignal(Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric.NumericSignal signal) : base(signal)
    {
    }


    /// <summary>
    /// Sub-index 1 is 9 minus 2 times 4, the lowest slot used here, just below peak 4's distance at
    /// 2.
    /// </summary>
    public static INumericSignalBuilder GetBuilder() => new NumericSignalBuilder<Peak4AmplitudeSignal>
    {
        Title = "Amplitude",
        Id = "PI_ProcessDataIn_Distance_SubIndex1",
        Unit = Unit.Decibel
    };
}
