/*
 * Wraps a numeric signal as the speed of object 7. Its static builder follows the shared pattern
 * of id, title, two decimals, factor 1/32 and km/h.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;


namespace Ralrarex.Plugins.Sensors.R600V.Signals;

public class SpeedObject7Signal : NumericSignalDecoratorBase, ISpeedSignal
{
    public SpeedObject7Signal(NumericSignal numericSignal) : base(numericSignal)
    {
    }

    /// <summary>
    /// Applied as a multiplier, the factor 1/32 turns a raw value of 48 into 1.50 km/h.
    /// </summary>
    public static IDeviceSignalBuilder GetBuilder() =>
        new NumericSignalBuilder<SpeedObject7Signal>()
            .WithId("Obj_Dist_Msg_Speed7")
            .WithNumberFormat(Ralrarex.Common.Utils.NumberFormat.TwoDecimal)
            .WithTitle("Object7")
            .WithFactor(0.03125)
            .WithUnit(Ralrarex.Common.Utils.Unit.KilometersPerHour); 
}
