/*
 * Wraps a numeric signal as the speed of object 6 and provides a static builder that registers it
 * under id Obj_Dist_Msg_Speed6 with title Object6.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;


namespace Ralrarex.Plugins.Sensors.R600V.Signals;

public class SpeedObject6Signal : NumericSignalDecoratorBase, ISpeedSignal
{
    public SpeedObject6Signal(NumericSignal numericSignal) : base(numericSignal)
    {
    }

    /// <summary>
    /// Applied as a multiplier, the factor turns a raw value of 3200 into 100.00 km/h, shown with
    /// two decimals.
    /// </summary>
    public static IDeviceSignalBuilder GetBuilder() =>
        new NumericSignalBuilder<SpeedObject6Signal>()
            .WithId("Obj_Dist_Msg_Speed6")
            .WithNumberFormat(Ralrarex.Common.Utils.NumberFormat.TwoDecimal)
            .WithTitle("Object6")
            .WithFactor(0.03125)
            .WithUnit(Ralrarex.Common.Utils.Unit.KilometersPerHour); 
}
