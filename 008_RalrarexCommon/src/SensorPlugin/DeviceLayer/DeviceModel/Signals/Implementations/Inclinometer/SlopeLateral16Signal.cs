/*
 * Decorates a numeric signal for the 16-bit lateral slope and supplies a builder that names its id
 * and title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Inclinometer;

/// <summary>
/// The 16-bit lateral slope (object 6020h of CiA 410).
/// </summary>
public class SlopeLateral16Signal(NumericSignal numericSignal) : NumericSignalDecoratorBase(numericSignal)
{
    public static IDeviceSignalBuilder GetBuilder()
    {
        // No unit is set, so the builder defaults stay in place: Unit.None, factor 1 and offset 0.
        return new NumericSignalBuilder<SlopeLateral16Signal>()
            .WithId("6020_Slope lateral16")
            .WithTitle("Slope lateral (16 bit)");
    }
}
