/*
 * Wraps a numeric signal as the speed of object 5. It implements ISpeedSignal, and its static
 * builder sets id, title, two-decimal format, factor and km/h unit.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;


namespace Ralrarex.Plugins.Sensors.R600V.Signals;

public class SpeedObject5Signal : NumericSignalDecoratorBase, ISpeedSignal
{
    public SpeedObject5Signal(NumericSignal numericSignal) : base(numericSignal)
    {
    }

    /// <summary>
    /// The factor 0.03125 means 32 raw steps make 1 km/h when applied as a multiplier, so a raw
    /// value of 96 reads 3.00.
    /// </summary>
    public static IDeviceSignalBuilder GetBuilder() =>
        new NumericSignalBuilder<SpeedObject5Signal>()
            .WithId("Obj_Dist_Msg_Speed5")
            .WithNumberFormat(Ralrarex.Common.Utils.NumberFormat.TwoDecimal)
            .WithTitle("Object5")
            .WithFactor(0.03125)
            .WithUnit(Ralrarex.Common.Utils.Unit.KilometersPerHour); 
}
