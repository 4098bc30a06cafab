/*
 * Shows the raw zero offset as a pressure in the current unit: the stored long is multiplied by
 * 0.001 and by the unit's conversion factor, and writing reverses both steps before truncating to
 * a long. The allowed input is symmetric around zero, bounded by the calculated high full-scale
 * value, which the builder declares as a source together with the raw offset and the unit.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Utils;
using System;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Parameters;

public class CalculatedZeroOffsetPressureParameter : CalculatedFloatParameterDecoratorBase
{
    public CalculatedZeroOffsetPressureParameter(CalculatedFloatParameter parameter) : base(parameter)
    {
        parameter.CalcScaledValueFunc = CalcScaledValueFunc;
        parameter.CalcUnitFunc = CalcUnitFunc;
        parameter.WriteScaledValueAction = WriteScaledValueAction;
        parameter.CalcLimiterFunc = CalcLimiterFunc;
    }

    /// <summary>
    /// Bounds are rounded outward, so a high range of 10.4 allows -11 to 11.
    /// </summary>
    private INumericLimiter CalcLimiterFunc(ICollection<IDeviceParameter> arg)
    {
        var range = GetSourceParameter<CalculatedHighPressureRangeParameter>().ScaledValue;
        return new NumericLimiter(Math.Floor(range * -1), Math.Ceiling(range));
    }

    private Unit CalcUnitFunc(ICollection<IDeviceParameter> arg)
    {
        return GetSourceParameter<PressureUnitParameter>().Unit;
    }

    /// <summary>
    /// Inverts the read: 1.5 with conversion factor 1 becomes 1.5 / 0.001 = 1500. The cast
    /// truncates, so a quotient just under a whole number loses one count.
    /// </summary>
    private void WriteScaledValueAction(ICollection<IDeviceParameter> arg1, double scaledValue)
    {
        var target = GetSourceParameter<ZeroOffsetPressureParameter>();

        var targetValue = (long) (scaledValue / 0.001 / UnitFactors.GetConversionFactor(GetSourceParameter<PressureUnitParameter>().Unit));

        target.Value = targetValue;
    }

    /// <summary>
    /// A raw value of 1500 with conversion factor 1 reads as 1.5.
    /// </summary>
    private double CalcScaledValueFunc(ICollection<IDeviceParameter> arg)
    {
        var target = GetSourceParameter<ZeroOffsetPressureParameter>();
        var uom = GetSourceParameter<PressureUnitParameter>();

        return target.Value * UnitFactors.GetConversionFactor(uom.Unit) * 0.001;
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new CalculatedFloatParameterBuilder<CalculatedZeroOffsetPressureParameter>()
            .WithTitle("Zero offset value")
            .WithSourceParameter<ZeroOffsetPressureParameter>()
            .WithSourceParameter<PressureUnitParameter>()
            .WithSourceParameter<CalculatedHighPressureRangeParameter>()
            .WithNumberFormat(NumberFormat.FiveDecimal);
    }
}
