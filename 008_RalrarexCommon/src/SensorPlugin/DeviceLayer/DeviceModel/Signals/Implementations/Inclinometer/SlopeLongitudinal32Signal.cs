/*
 * Wraps a numeric signal as the 32-bit longitudinal slope; like its 16-bit sibling, it differs
 * only in the id and title that GetBuilder sets.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Inclinometer;

/// <summary>
/// The 32-bit longitudinal slope (object 6110h of CiA 410).
/// </summary>
public class SlopeLongitudinal32Signal(NumericSignal numericSignal) : NumericSignalDecoratorBase(numericSignal)
{
    public static IDeviceSignalBuilder GetBuilder()
    {
        // The type argument ties this builder to this class, and the id 6110 marks the 32-bit
        // object, next to 6010 for 16 bits.
        return new NumericSignalBuilder<SlopeLongitudinal32Signal>()
            .WithId("6110_Slope long32")
            .WithTitle("Slope longitudinal (32 bit)");
    }
}
