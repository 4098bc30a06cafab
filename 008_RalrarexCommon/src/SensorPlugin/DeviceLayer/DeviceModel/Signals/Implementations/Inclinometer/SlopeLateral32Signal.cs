/*
 * Wraps a numeric signal as the 32-bit lateral slope and adds nothing but GetBuilder, which
 * supplies the id and title that set it apart from the longitudinal slope signals.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Inclinometer;

/// <summary>
/// The 32-bit lateral slope (object 6120h of CiA 410).
/// </summary>
public class SlopeLateral32Signal(NumericSignal numericSignal) : NumericSignalDecoratorBase(numericSignal)
{
    public static IDeviceSignalBuilder GetBuilder()
    {
        // The id starts with 6120, the object number in the summary, as the longitudinal slope
        // builders start with theirs.
        return new NumericSignalBuilder<SlopeLateral32Signal>()
            .WithId("6120_Slope lateral32")
            .WithTitle("Slope lateral (32 bit)");
    }
}
