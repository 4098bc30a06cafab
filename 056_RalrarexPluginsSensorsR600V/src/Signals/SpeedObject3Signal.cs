/*
 * Wraps a numeric signal as the speed of object 3. Its static builder sets id Obj_Dist_Msg_Speed3,
 * title Object3, two decimals, factor 1/32 and km/h.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;


namespace Ralrarex.Plugins.Sensors.R600V.Signals;

public class SpeedObject3Signal : NumericSignalDecoratorBase, ISpeedSignal
{
    public SpeedObject3Signal(NumericSignal numericSignal) : base(numericSignal)
    {
    }

    /// <summary>
    /// Applied as a multiplier, the factor turns a raw value of 1 into 0.03125 km/h, which the
    /// two-decimal format shows as 0.03.
    /// </summary>
    public static IDeviceSignalBuilder GetBuilder() =>
        new NumericSignalBuilder<SpeedObject3Signal>()
            .WithId("Obj_Dist_Msg_Speed3")
            .WithNumberFormat(Ralrarex.Common.Utils.NumberFormat.TwoDecimal)
            .WithTitle("Object3")
            .WithFactor(0.03125)
            .WithUnit(Ralrarex.Common.Utils.Unit.KilometersPerHour); 
}
