/*
 * Wraps a numeric signal as the speed of object 1 and provides a static builder that sets its id,
 * title, two-decimal display, scale factor and km/h unit.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;


namespace Ralrarex.Plugins.Sensors.R600V.Signals;

public class SpeedObject1Signal : NumericSignalDecoratorBase, ISpeedSignal
{
    public SpeedObject1Signal(NumericSignal numericSignal) : base(numericSignal)
    {
    }

    /// <summary>
    /// The factor 0.03125 is 1/32. Applied as a multiplier, a raw value of 320 gives 10.00 km/h.
    /// </summary>
    public static IDeviceSignalBuilder GetBuilder() =>
        new NumericSignalBuilder<SpeedObject1Signal>()
            .WithId("Obj_Dist_Msg_Speed1")
            .WithNumberFormat(Ralrarex.Common.Utils.NumberFormat.TwoDecimal)
            .WithTitle("Object1")
            .WithFactor(0.03125)
            .WithUnit(Ralrarex.Common.Utils.Unit.KilometersPerHour); 
}
