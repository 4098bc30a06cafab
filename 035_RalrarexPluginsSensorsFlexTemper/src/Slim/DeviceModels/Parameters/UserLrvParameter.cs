/*
 * Presents the raw TMinParameter device value as the LRV in user units, converting in both
 * directions according to the sensor class and temperature unit. The constructor installs three
 * callbacks on the wrapped calculated parameter. Reading computes the scaled value, writing
 * converts a scaled value back into TMinParameter, and the unit callback picks °C, °F or ohm. All
 * three rely on the source parameters registered in GetBuilder and on SpecificValues being set.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters;

public class UserLrvParameter : CalculatedFloatParameterDecoratorBase
{
    public UserLrvParameter(CalculatedFloatParameter parameter) : base(parameter)
    {
        parameter.CalcScaledValueFunc = CalcScaledValueFunc;
        parameter.WriteScaledValueAction = CalcRawValueFunc;
        parameter.CalcUnitFunc = CalcUnitFunc;
    }

    /// <summary>
    /// Must be assigned before any value is read or written, because the factors and offsets for
    /// both sensor kinds come from it.
    /// </summary>
    public DeviceSpecificValues SpecificValues { get; set; }

    private Unit CalcUnitFunc(ICollection<IDeviceParameter> arg)
    {
        SensorTypeClassParameter classType = GetSourceParameter<SensorTypeClassParameter>();
        TemperatureUnitVirtualParameter.States tempUnit = (TemperatureUnitVirtualParameter.States)GetSourceParameter<TemperatureUnitVirtualParameter>().Value;

        if (classType.IsRtd())
            return tempUnit is TemperatureUnitVirtualParameter.States.Celsius ? Unit.Celsius : Unit.Fahrenheit;
        if (classType.IsOhmOrPotmeter())
            return Unit.Ohm;
        return Unit.None;

    }

    private double CalcScaledValueFunc(ICollection<IDeviceParameter> s)
    {
        SensorTypeClassParameter classType = GetSourceParameter<SensorTypeClassParameter>();
        TemperatureUnitVirtualParameter tempUnitParameter = GetSourceParameter<TemperatureUnitVirtualParameter>();
        TMinParameter tMinParameter = GetSourceParameter<TMinParameter>();
        var converter = tempUnitParameter.GetTemperatureUnitConverterToScaled();

        if (classType.IsRtd())
            return converter((tMinParameter.Value * SpecificValues.TemperatureFactor) - SpecificValues.TemperatureOffset);
        if (classType.IsOhmOrPotmeter())
            return Math.Round(((tMinParameter.Value - SpecificValues.ResistanceOffset) * SpecificValues.ResistanceFactor));
        return 0;
    }

    private void CalcRawValueFunc(ICollection<IDeviceParameter> arg1, double scaledValue)
    {
        SensorTypeClassParameter classType = GetSourceParameter<SensorTypeClassParameter>();
        TemperatureUnitVirtualParameter tempUnitParameter = GetSourceParameter<TemperatureUnitVirtualParameter>();
        TMinParameter tMinParameter = GetSourceParameter<TMinParameter>();
        var converter = tempUnitParameter.GetTemperatureUnitConverterToRaw();

        // Each branch inverts its read formula. RTD undoes the unit conversion, adds the offset
        // and divides by the factor, so with a converter that returns its input, scaled 25, factor
        // 0.1 and offset 0 write 250.
        if (classType.IsRtd())
            tMinParameter.ScaledValue = (long)Math.Round(((converter(scaledValue) + SpecificValues.TemperatureOffset) / SpecificValues.TemperatureFactor));
        // When the class is neither RTD nor ohm/potmeter, neither branch runs and TMinParameter is
        // left unchanged.
        if (classType.IsOhmOrPotmeter())
            tMinParameter.ScaledValue = (long)Math.Round((scaledValue / SpecificValues.ResistanceFactor) + SpecificValues.ResistanceOffset);
    }

    public static IDeviceParameterBuilder GetBuilder()
        => new CalculatedFloatParameterBuilder<UserLrvParameter>()
            .WithSourceParameter<SensorTypeClassParameter>()
            .WithSourceParameter<TMinParameter>()
            .WithSourceParameter<TemperatureUnitVirtualParameter>()
            .WithTitle("Value at 4 mA (LRV)");
}
