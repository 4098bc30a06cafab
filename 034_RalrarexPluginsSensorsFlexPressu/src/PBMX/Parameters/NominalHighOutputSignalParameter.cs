/*
 * Defines two parameters for the high end of the range. The first is a long-valued nominal output
 * signal point shown to four decimals with a 0.001 factor. The second is a calculated float that
 * exposes the adjustable full-scale pressure in the current pressure unit. It converts between the
 * stored NominalHighPressureAdjustableParameter and display units using the pressure unit and
 * exponent parameters. It limits new values through CreateHighPressureLimits, based on the nominal
 * zero pressure, the nominal full-scale pressure and the adjustable low pressure.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

public class NominalHighOutputSignalParameter: LongParameterDecoratorBase
{
    public NominalHighOutputSignalParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<NominalHighOutputSignalParameter>()
            .WithVariableId("Nominal FS output signal point")
            .WithTitle("Signal at high pressure")
            .WithNumberFormat(NumberFormat.FourDecimal)
            .WithFactor(0.001);
    }
}

public class NominalHighPressureAdjustableCalculatedParameter: CalculatedFloatParameterDecoratorBase
{
    public NominalHighPressureAdjustableCalculatedParameter(CalculatedFloatParameter parameter) : base(parameter)
    {
        // Installing WriteScaledValueAction next to the read callbacks lets values entered here
        // flow back to the stored adjustable parameter. NominalHighPressureCalculatedParameter
        // sets no such action.
        parameter.CalcScaledValueFunc = CalcScaledValueFunc;
        parameter.CalcLimiterFunc = CalcLimiterFunc;
        parameter.CalcUnitFunc = CalcUnitFunc;
        parameter.CalcNumberFormatFunc = CalcNumberFormatFunc;
        parameter.WriteScaledValueAction = WriteScaledValueAction;
    }

    /// <summary>
    /// Converts the entered value back to the stored form with the same unit and exponent
    /// parameters that CalcScaledValueFunc reads with, so reads and writes share one conversion
    /// basis.
    /// </summary>
    private void WriteScaledValueAction(System.Collections.Generic.ICollection<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.IDeviceParameter> arg1, double scaledValue)
    {
        var highOutputSignal = GetSourceParameter<NominalHighPressureAdjustableParameter>();
        var unit = GetSourceParameter<PressureUnitParameter>();
        var exp = GetSourceParameter<PressureExponentParameter>();
        highOutputSignal.ScaledValue = scaledValue.CalculateRawPressureValue(unit, exp);
    }

    private NumberFormat CalcNumberFormatFunc(System.Collections.Generic.ICollection<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.IDeviceParameter> arg)
    {
        return NumberFormat.Auto;
    }

    /// <summary>
    /// The nominal zero and full-scale values arrive already scaled from the calculated parameters.
    /// The adjustable low pressure is converted here with the same unit and exponent before all
    /// three go to CreateHighPressureLimits.
    /// </summary>
    private Common.SensorPlugin.DeviceLayer.DeviceModel.Misc.INumericLimiter CalcLimiterFunc(System.Collections.Generic.ICollection<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.IDeviceParameter> arg)
    {
        var lowOutputSignal = GetSourceParameter<NominalLowPressureAdjustableParameter>();
        var mode = GetSourceParameter<PressureUnitParameter>();
        var exp = GetSourceParameter<PressureExponentParameter>();
        var zPressure = GetSourceParameter<NominalLowPressureCalculatedParameter>().ScaledValue;
        var fsPressure = GetSourceParameter<NominalHighPressureCalculatedParameter>().ScaledValue;
        var lowOutputValue = lowOutputSignal.CalculateUnitValue(mode, exp);
        return CreateHighPressureLimits(fsPressure, zPressure, lowOutputValue);
    }

    private Unit CalcUnitFunc(System.Collections.Generic.ICollection<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.IDeviceParameter> arg)
    {
        return GetSourceParameter<PressureUnitParameter>().Unit;
    }

    private double CalcScaledValueFunc(System.Collections.Generic.ICollection<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.IDeviceParameter> arg)
    {
        var highOutputSignal = GetSourceParameter<NominalHighPressureAdjustableParameter>();
        var unit = GetSourceParameter<PressureUnitParameter>();
        var exp = GetSourceParameter<PressureExponentParameter>();
        return highOutputSignal.CalculateUnitValue(unit, exp);
    }

    /// <summary>
    /// The minimum is the largest of four candidates, and the maximum is the nominal full scale.
    /// For example, with presFs 10, presZ 0 and presCustomZ 2, the span is 10 and the candidates
    /// are 0, 2.001, 2 and 4, so the range is 4 to 10. This keeps at least 20% of the nominal span
    /// above the adjustable zero.
    /// </summary>
    public static INumericLimiter CreateHighPressureLimits(double presFs, double presZ, double presCustomZ)
    {
        var span = presFs - presZ;
        var minMeasurementPoint = presZ;//minimum measurement point                                        
        var minValueZ = presCustomZ + 0.001; //minimum new zero point
        var minValueSpan = presZ + span / 100 * 20; //should exist 20% of the measurement
        var minValueOutput = presCustomZ + span / 100 * 20;//should exist 20% of the measurement
        var min = Math.Max(Math.Max(minMeasurementPoint, minValueZ), Math.Max(minValueSpan, minValueOutput));

        var max = presFs;

        return new NumericLimiter(min, max);
    }

    /// <summary>
    /// Shares its variable ID with NominalHighPressureAdjustableParameter and
    /// NominalHighPressureCalculatedParameter. It sets no factor or number format because the
    /// constructor's callbacks supply the unit and format.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new CalculatedFloatParameterBuilder<NominalHighPressureAdjustableCalculatedParameter>()
            .WithVariableId("FS pressure point adjustable")
            .WithTitle("High pressure");
    }
}
