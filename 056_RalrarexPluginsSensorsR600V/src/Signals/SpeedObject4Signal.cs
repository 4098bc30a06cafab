/*
 * Wraps a numeric signal as the speed of object 4 and provides a static builder for it with the
 * same scaling and unit as the other object speeds.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;


namespace Ralrarex.Plugins.Sensors.R600V.Signals;

public class SpeedObject4Signal : NumericSignalDecoratorBase, ISpeedSignal
{
    public SpeedObject4Signal(NumericSignal numericSignal) : base(numericSignal)
    {
    }

    /// <summary>
    /// The title Object4 and id Obj_Dist_Msg_Speed4 are what set it apart. Applied as a multiplier,
    /// a raw value of 160 gives 5.00 km/h.
    /// </summary>
    public static IDeviceSignalBuilder GetBuilder() =>
        new NumericSignalBuilder<SpeedObject4Signal>()
            .WithId("Obj_Dist_Msg_Speed4")
            .WithNumberFormat(Ralrarex.Common.Utils.NumberFormat.TwoDecimal)
            .WithTitle("Object4")
            .WithFactor(0.03125)
            .WithUnit(Ralrarex.Common.Utils.Unit.KilometersPerHour); 
}
