/*
 * Wraps a numeric signal as the speed of object 2. Its static builder differs from the other
 * object speed signals only in id and title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;


namespace Ralrarex.Plugins.Sensors.R600V.Signals;

public class SpeedObject2Signal : NumericSignalDecoratorBase, ISpeedSignal
{
    public SpeedObject2Signal(NumericSignal numericSignal) : base(numericSignal)
    {
    }

    /// <summary>
    /// Uses the same 1/32 factor as the other object speeds. Applied as a multiplier, a raw value
    /// of 64 gives 2.00 km/h, shown with two decimals.
    /// </summary>
    public static IDeviceSignalBuilder GetBuilder() =>
        new NumericSignalBuilder<SpeedObject2Signal>()
            .WithId("Obj_Dist_Msg_Speed2")
            .WithNumberFormat(Ralrarex.Common.Utils.NumberFormat.TwoDecimal)
            .WithTitle("Object2")
            .WithFactor(0.03125)
            .WithUnit(Ralrarex.Common.Utils.Unit.KilometersPerHour); 
}
