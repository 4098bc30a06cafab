/*
 * Presents one numeric signal as peak 0's amplitude in decibels, through a builder that fixes its
 * title, unit and process-data id.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Peak.Amplitude;

public class Peak0AmplitudeSignal : NumericSignalDecoratorBase, IPeak0AmplitudeSignal
{
    public Peak0AmplitudeSignal(Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric.NumericSignal signal) : base(signal)
    {
    }


    /// <summary>
    /// Amplitude ids take odd sub-indices, 9 minus 2n for peak n, so peak 0 gets 9; a new builder
    /// is made per call.
    /// </summary>
    public static INumericSignalBuilder GetBuilder() => new NumericSignalBuilder<Peak0AmplitudeSignal>
    {
        Title = "Amplitude",
        Id = "PI_ProcessDataIn_Distance_SubIndex9",
        Unit = Unit.Decibel
    };
}
