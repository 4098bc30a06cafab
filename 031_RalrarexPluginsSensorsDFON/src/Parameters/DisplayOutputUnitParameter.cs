/*
 * Wraps a device's long parameter so that the unit it reports follows its value, by mapping each
 * numeric code to a `Common.Utils.Unit`. The constructor subscribes `ParameterValueChanged` to
 * `ValueChanged`, and each event runs the value through `ConvertToUnit` to set `Unit`. `Dispose`
 * unsubscribes before handing over to the base. `GetBuilder` makes a builder for the
 * "Display_Unit" variable at sub-index 0. Its states list the same code-to-unit pairs as
 * `ConvertToUnit`, so the two tables must be edited together.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.DFON.Parameters;

/// <summary>
/// Combines a long value with a unit, so callers can read both the code and the unit it stands for.
/// </summary>
public interface IDisplayOutputUnitParameter : ILongParameter, IUnitProvidingParameter
{
}

public class DisplayOutputUnitParameter : LongParameterDecoratorBase, IDisplayOutputUnitParameter
{
    public DisplayOutputUnitParameter(LongParameter parameter) : base(parameter)
    {
        // In this class `Unit` is assigned only from this handler, so it is not derived from the
        // value until the first `ValueChanged` event fires.
        ValueChanged += ParameterValueChanged;
    }

    public override void Dispose()
    {
        // Detached before `base.Dispose()` so that the event no longer holds this object's handler
        // once the wrapper is torn down.
        ValueChanged -= ParameterValueChanged;
        base.Dispose();
    }

    private void ParameterValueChanged(object? sender, ValueChangedEventArgs<object?> e)
    {
        // The event payload must be a boxed long; a null or a boxed value of another type such as
        // int makes this unboxing throw.
        Unit = ConvertToUnit((long)e.Value!);
    }

    private Unit ConvertToUnit(long value)
    {
        // Codes 0 to 29 and 42 to 47 each map to one unit; for example 44 returns Kilogram, while
        // 30 or -1 matches no case and ends at the fallback below.
        switch (value)
        {
            case 0:
                return Common.Utils.Unit.Percentage;
            case 1:
                return Common.Utils.Unit.MicroSiemensPerCentimetrePerSecond;
            case 2:
                return Common.Utils.Unit.Millivolt;
            case 3:
                return Common.Utils.Unit.Volt;
            case 4:
                return Common.Utils.Unit.AmperePerMeter;
            case 5:
                return Common.Utils.Unit.Ampere;
            case 6:
                return Common.Utils.Unit.AmperePerMeterPerSecond;
            case 7:
                return Common.Utils.Unit.AmperePerSquareMetre;
            case 8:
                return Common.Utils.Unit.AmperePerSquareMetrePerSecond;
            case 9:
                return Common.Utils.Unit.Ohm;
            case 10:
                return Common.Utils.Unit.OhmPerSecond;
            case 11:
                return Common.Utils.Unit.MilliOhm;
            case 12:
                return Common.Utils.Unit.MilliOhmPerSecond;
            case 13:
                return Common.Utils.Unit.Siemens;
            case 14:
                return Common.Utils.Unit.Tesla;
            case 15:
                return Common.Utils.Unit.MilliTesla;
            case 16:
                return Common.Utils.Unit.SiemensPerMetre;
            case 17:
                return Common.Utils.Unit.SiemensPerMetrePerSecond;
            case 18:
                return Common.Utils.Unit.MicroSiemensPerCentimeter;
            case 19:
                return Common.Utils.Unit.Milliampere;
            case 20:
                return Common.Utils.Unit.Hertz;
            case 21:
                return Common.Utils.Unit.Meter;
            case 22:
                return Common.Utils.Unit.Centimeter;
            case 23:
                return Common.Utils.Unit.Millimeter;
            case 24:
                return Common.Utils.Unit.Micrometer;
            case 25:
                return Common.Utils.Unit.Degree;
            case 26:
                return Common.Utils.Unit.Minute;
            case 27:
                return Common.Utils.Unit.Second;
            case 28:
                return Common.Utils.Unit.Radian;
            case 29:
                return Common.Utils.Unit.Steradian;
            // Codes 30 through 41 have no case here and fall through to the default return.
            case 42:
                return Common.Utils.Unit.Celsius;
            case 43:
                return Common.Utils.Unit.Kelvin;
            case 44:
                return Common.Utils.Unit.Kilogram;
            case 45:
                return Common.Utils.Unit.Gram;
            case 46:
                return Common.Utils.Unit.Lux;
            case 47:
                return Common.Utils.Unit.Mole;
        }

        // The fallback is the same unit as code 0, so `Unit` alone cannot tell an unmapped code
        // apart from 0.
        return Common.Utils.Unit.Percentage;
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Each `WithState` pairs a code with the unit that `ConvertToUnit` returns for it; for
        // example `WithState(3, 3, Volt)` matches case 3.
        return new LongParameterBuilder<DisplayOutputUnitParameter>()
            .WithVariableId("Display_Unit")
            .WithTitle("Unit")
            .WithSubIndex(0)
            .WithState(0, 0, Common.Utils.Unit.Percentage)
            .WithState(1, 1, Common.Utils.Unit.MicroSiemensPerCentimetrePerSecond)
            .WithState(2, 2, Common.Utils.Unit.Millivolt)
            .WithState(3, 3, Common.Utils.Unit.Volt)
            .WithState(4, 4, Common.Utils.Unit.AmperePerMeter)
            .WithState(5, 5, Common.Utils.Unit.Ampere)
            .WithState(6, 6, Common.Utils.Unit.AmperePerMeterPerSecond)
            .WithState(7, 7, Common.Utils.Unit.AmperePerSquareMetre)
            .WithState(8, 8, Common.Utils.Unit.AmperePerSquareMetrePerSecond)
            .WithState(9, 9, Common.Utils.Unit.Ohm)
            .WithState(10, 10, Common.Utils.Unit.OhmPerSecond)
            .WithState(11, 11, Common.Utils.Unit.MilliOhm)
            .WithState(12, 12, Common.Utils.Unit.MilliOhmPerSecond)
            .WithState(13, 13, Common.Utils.Unit.Siemens)
            .WithState(14, 14, Common.Utils.Unit.Tesla)
            .WithState(15, 15, Common.Utils.Unit.MilliTesla)
            .WithState(16, 16, Common.Utils.Unit.SiemensPerMetre)
            .WithState(17, 17, Common.Utils.Unit.SiemensPerMetrePerSecond)
            .WithState(18, 18, Common.Utils.Unit.MicroSiemensPerCentimeter)
            .WithState(19, 19, Common.Utils.Unit.Milliampere)
            .WithState(20, 20, Common.Utils.Unit.Hertz)
            .WithState(21, 21, Common.Utils.Unit.Meter)
            .WithState(22, 22, Common.Utils.Unit.Centimeter)
            .WithState(23, 23, Common.Utils.Unit.Millimeter)
            .WithState(24, 24, Common.Utils.Unit.Micrometer)
            .WithState(25, 25, Common.Utils.Unit.Degree)
            .WithState(26, 26, Common.Utils.Unit.Minute)
            .WithState(27, 27, Common.Utils.Unit.Second)
            .WithState(28, 28, Common.Utils.Unit.Radian)
            .WithState(29, 29, Common.Utils.Unit.Steradian)
            .WithState(42, 42, Common.Utils.Unit.Celsius)
            .WithState(43, 43, Common.Utils.Unit.Kelvin)
            .WithState(44, 44, Common.Utils.Unit.Kilogram)
            .WithState(45, 45, Common.Utils.Unit.Gram)
            .WithState(46, 46, Common.Utils.Unit.Lux)
            .WithState(47, 47, Common.Utils.Unit.Mole);
    }
}
