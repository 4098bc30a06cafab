/*
 * Supplies the allowed range of a calculated float parameter by hooking its limiter callback. The
 * range depends on the sensor class chosen in SensorTypeClassParameter. The mV, Ohm and
 * potentiometer classes use fixed ranges. For RTD and thermocouple, the range is the selected
 * sensor type's min and max, converted into the chosen temperature unit. The limiter is rebuilt on
 * each call, so it follows later changes to those source parameters.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Flex;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters;

public class CalculatedTemperatureLimiterParameter : CalculatedFloatParameterDecoratorBase, ILimiterProvidingParameter
{
    /// <summary>
    /// These fixed ranges are returned as the same instances on every call, and the Ohm range also
    /// serves the potentiometer class.
    /// </summary>
    private readonly NumericLimiter _mvLimiter = new(-500, 2000);
    private readonly NumericLimiter _ohmLimiter = new(0, 7000);

    public CalculatedTemperatureLimiterParameter(CalculatedFloatParameter parameter) : base(parameter)
    {
        // Points the wrapped parameter's limit calculation at this class, so its limits follow the
        // sensor selection.
        parameter.CalcLimiterFunc = CalcLimiterFunc;
    }

    private INumericLimiter CalcLimiterFunc(ICollection<IDeviceParameter> sourceParameters)
    {
        // Inputs are read through GetSourceParameter rather than from the passed collection, and
        // any class other than the five listed throws ArgumentException.
        var sensorClassParameter = GetSourceParameter<SensorTypeClassParameter>();
        return sensorClassParameter.ActualStateFlag switch
        {
            SensorTypeClassParameter.States.Rtd => GetRtdLimiter(),
            SensorTypeClassParameter.States.Tc => GetTcLimiter(),
            SensorTypeClassParameter.States.PotMeter => _ohmLimiter,
            SensorTypeClassParameter.States.Ohm => _ohmLimiter,
            SensorTypeClassParameter.States.Mv => _mvLimiter,
            _ => throw new ArgumentException($"State {sensorClassParameter.ActualStateFlag} not supported")
        };
    }

    private INumericLimiter GetRtdLimiter()
    {
        var modeParameter = GetSourceParameter<SensorTypeRtdParameter>();
        var tempParam = GetSourceParameter<FlexTemperatureUnitParameter>();

        // The selected type's Min and Max become the bounds once converted into the unit of
        // FlexTemperatureUnitParameter.
        var availableLimits = modeParameter.ProvidedUiParameter;
        
        return new NumericLimiter(
            GetLimit(availableLimits.Min, tempParam.Unit),
            GetLimit(availableLimits.Max, tempParam.Unit)
        );
    }

    private INumericLimiter GetTcLimiter()
    {
        var modeParameter = GetSourceParameter<SensorTypeTcParameter>();
        var tempParam = GetSourceParameter<FlexTemperatureUnitParameter>();

        var availableLimits = modeParameter.ProvidedUiParameter;

        return new NumericLimiter(
            GetLimit(availableLimits.Min, tempParam.Unit),
            GetLimit(availableLimits.Max, tempParam.Unit)
        );
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new CalculatedFloatParameterBuilder<CalculatedTemperatureLimiterParameter>();
    }

    /// <summary>
    /// Passes Unit.None as the source unit, so only the target unit changes between calls.
    /// </summary>
    private static double GetLimit(double limit, Unit toUnit)
    {
        return UnitConverter.ConvertUnit(limit, Unit.None, toUnit);
    }
}
