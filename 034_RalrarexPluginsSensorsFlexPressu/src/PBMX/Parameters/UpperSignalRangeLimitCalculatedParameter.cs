using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

/// <summary>
/// Calculated view of the upper range limit that reads and writes through
/// UpperSignalRangeLimitParameter and takes its unit from the output signal.
/// </summary>
public class UpperSignalRangeLimitCalculatedParameter: CalculatedLongParameterDecoratorBase
{
    public UpperSignalRangeLimitCalculatedParameter(CalculatedLongParameter parameter) : base(parameter)
    {
        // All four delegates are assigned here, so the parameter's value, unit and limits always
        // come from the source parameters.
        parameter.CalcLimiterFunc = CalcLimiterFunc;
        parameter.CalcScaledValueFunc = CalcScaledValueFunc;
        parameter.WriteScaledValueAction = WriteScaledValueAction;

        parameter.CalcUnitFunc = CalcUnitFunc;
    }

    private Unit CalcUnitFunc(ICollection<IDeviceParameter> arg)
    {
        var outputSignal = GetSourceParameter<OutputSignalParameter>();
        return outputSignal.Unit;
    }

    private void WriteScaledValueAction(ICollection<IDeviceParameter> arg1, double scaledValue)
    {
        var sourceParameter = GetSourceParameter<UpperSignalRangeLimitParameter>();
        sourceParameter.ScaledValue = scaledValue;
    }

    private double CalcScaledValueFunc(ICollection<IDeviceParameter> arg)
    {
        var sourceParameter = GetSourceParameter<UpperSignalRangeLimitParameter>();
        return sourceParameter.ScaledValue;
    }

    /// <summary>
    /// The lower limit must stay at least 0.01 below the upper limit, and its floor depends on the
    /// output mode.
    /// </summary>
    /// <summary>
    /// The upper limit stays above the lower one and within the limits the description gives the
    /// device value.
    /// </summary>
    private INumericLimiter CalcLimiterFunc(ICollection<IDeviceParameter> arg)
    {
        var lowerValue = GetSourceParameter<LowSignalRangeLimitParameter>().ScaledValue;
        var upperParameter = GetSourceParameter<UpperSignalRangeLimitParameter>();
        return new NumericLimiter
        {
            Min = lowerValue + 0.01,
            Max = upperParameter.Limiter.ValuesHaveBeenSet ? upperParameter.Limiter.Max * upperParameter.Factor : double.MaxValue
        };
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new CalculatedLongParameterBuilder<UpperSignalRangeLimitCalculatedParameter>()
            .WithVariableId("Upper measuring range limitation")
            .WithTitle("Upper limitation")
            .WithNumberFormat(NumberFormat.DynamicDecimal)
            .WithFactor(0.001);
    }
}
