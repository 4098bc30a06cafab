/*
 * Wraps a numeric signal as the speed of object 8 and provides a static builder with id
 * Obj_Dist_Msg_Speed8, title Object8, factor 1/32 and km/h.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;


namespace Ralrarex.Plugins.Sensors.R600V.Signals;

public class SpeedObject8Signal : NumericSignalDecoratorBase, ISpeedSignal
{
    public SpeedObject8Signal(NumericSignal numericSignal) : base(numericSignal)
    {
    }

    /// <summary>
    /// Applied as a multiplier, a raw value of 800 gives 25.00 km/h. The two-decimal format keeps
    /// fractional 1/32 steps visible.
    /// </summary>
    public static IDeviceSignalBuilder GetBuilder() =>
        new NumericSignalBuilder<SpeedObject8Signal>()
            .WithId("Obj_Dist_Msg_Speed8")
            .WithNumberFormat(Ralrarex.Common.Utils.NumberFormat.TwoDecimal)
            .WithTitle("Object8")
            .WithFactor(0.03125)
            .WithUnit(Ralrarex.Common.Utils.Unit.KilometersPerHour); 
}
