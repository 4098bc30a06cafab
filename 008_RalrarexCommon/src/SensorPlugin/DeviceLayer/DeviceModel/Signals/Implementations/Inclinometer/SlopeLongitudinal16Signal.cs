/*
 * Wraps a numeric signal as the 16-bit longitudinal slope; its only member, GetBuilder, gives the
 * builder this type together with the id and title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Inclinometer;

/// <summary>
/// The 16-bit longitudinal slope (object 6010h of CiA 410).
/// </summary>
public class SlopeLongitudinal16Signal(NumericSignal numericSignal) : NumericSignalDecoratorBase(numericSignal)
{
    public static IDeviceSignalBuilder GetBuilder()
    {
        // Of the three slope builders, only this one uses a 60xx id, matching object 6010h, while
        // both 32-bit signals use 61xx.
        return new NumericSignalBuilder<SlopeLongitudinal16Signal>()
            .WithId("6010_Slope long16")
            .WithTitle("Slope longitudinal (16 bit)");
    }
}
