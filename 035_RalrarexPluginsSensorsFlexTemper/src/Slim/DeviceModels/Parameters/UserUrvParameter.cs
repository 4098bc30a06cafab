/*
 * Presents the value at 20 mA (URV) as a scaled float calculated from the raw TMaxParameter, and
 * converts written values back into that raw parameter. RTD types use the temperature factor and
 * offset plus the selected temperature unit. Ohm and potentiometer types use the resistance factor
 * and offset and report Ohm. Other types read 0, ignore writes and have no unit. All three
 * delegates are attached in the constructor.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using JetBrains.Annotations;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
public class UserUrvParameter : CalculatedFloatParameterDecoratorBase
{
    public UserUrvParameter([NotNull] CalculatedFloatParameter parameter)
        : base(parameter)
    {
        parameter.CalcScaledValueFunc = CalcScaledValueFunc;
        parameter.WriteScaledValueAction = CalcRawValueFunc;
        parameter.CalcUnitFunc = CalcUnitFunc;
    }

    /// <summary>
    /// Must be assigned before any value is calculated or written, because both conversions
    /// dereference it without a check.
    /// </summary>
    public DeviceSpecificValues SpecificValues { get; set; }

    private Unit CalcUnitFunc(ICollection<IDeviceParameter> arg)
    {
        var type = GetSourceParameter<SensorTypeClassParameter>();
        // The raw value of the unit parameter is cast straight to its States enum to pick Celsius
        // or Fahrenheit.
        var unit = (TemperatureUnitVirtualParameter.States)GetSourceParameter<TemperatureUnitVirtualParameter>().Value;

        if (type.IsRtd())
        {
            return unit == TemperatureUnitVirtualParameter.States.Celsius ? Unit.Celsius : Unit.Fahrenheit;
        }

        if (type.IsOhmOrPotmeter())
        {
            return Unit.Ohm;
        }

        return Unit.None;
    }

    private double CalcScaledValueFunc(ICollection<IDeviceParameter> s)
    {
        var type = GetSourceParameter<SensorTypeClassParameter>();
        var unit = GetSourceParameter<TemperatureUnitVirtualParameter>();
        var selfRaw = GetSourceParameter<TMaxParameter>();

        var convert = unit.GetTemperatureUnitConverterToScaled();

        if (type.IsRtd())
        {
            // With, say, factor 0.1 and offset 200, a raw 2500 gives 2500 * 0.1 - 200 = 50 before
            // unit conversion. The result is not rounded.
            return convert(selfRaw.Value * SpecificValues.TemperatureFactor - SpecificValues.TemperatureOffset);
        }

        if (type.IsOhmOrPotmeter())
        {
            // Unlike the RTD branch, the resistance value is rounded to a whole number.
            return Math.Round((selfRaw.Value - SpecificValues.ResistanceOffset) * SpecificValues.ResistanceFactor);
        }

        return 0;
    }

    private void CalcRawValueFunc(ICollection<IDeviceParameter> arg1, double scaledValue)
    {
        var type = GetSourceParameter<SensorTypeClassParameter>();
        var unit = GetSourceParameter<TemperatureUnitVirtualParameter>();
        var selfRaw = GetSourceParameter<TMaxParameter>();

        var convert = unit.GetTemperatureUnitConverterToRaw();

        if (type.IsRtd())
        {
            // This is the inverse of the read: with factor 0.1 and offset 200, a scaled 50 gives
            // (50 + 200) / 0.1 = 2500.
            selfRaw.ScaledValue = (long)Math.Round((convert(scaledValue) + SpecificValues.TemperatureOffset) / SpecificValues.TemperatureFactor);
        }

        // This is a separate check rather than an else branch. A type that passes neither check
        // leaves the raw value unchanged.
        if (type.IsOhmOrPotmeter())
        {
            // This undoes (raw - offset) * factor from the read path by dividing first and then
            // adding the offset back.
            selfRaw.ScaledValue = (long)Math.Round(scaledValue / SpecificValues.ResistanceFactor + SpecificValues.ResistanceOffset);
        }
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new CalculatedFloatParameterBuilder<UserUrvParameter>()
              .WithSourceParameter<SensorTypeClassParameter>()
              .WithSourceParameter<TMaxParameter>()
              .WithSourceParameter<TemperatureUnitVirtualParameter>()
              .WithTitle("Value at 20 mA (URV)");
    }
}
