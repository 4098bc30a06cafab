/*
 * Presents the lower signal range limit as a calculated parameter. It reads and writes the
 * ScaledValue of the stored LowSignalRangeLimitParameter, takes its unit from the output signal,
 * and bounds it against the upper limit. The constructor installs four callbacks on the wrapped
 * parameter. Each callback looks up its sibling parameters through GetSourceParameter at call time
 * and ignores the collection argument.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

public class LowSignalRangeLimitCalculatedParameter: CalculatedLongParameterDecoratorBase
{
    public LowSignalRangeLimitCalculatedParameter(CalculatedLongParameter parameter) : base(parameter)
    {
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
        var sourceParameter = GetSourceParameter<LowSignalRangeLimitParameter>();
        sourceParameter.ScaledValue = scaledValue;
    }

    private double CalcScaledValueFunc(ICollection<IDeviceParameter> arg)
    {
        var sourceParameter = GetSourceParameter<LowSignalRangeLimitParameter>();
        return sourceParameter.ScaledValue;
    }

    /// <summary>
    /// The lower bound follows the output mode: it is 3.5 when the output unit is milliampere and
    /// -0.3 otherwise. The upper bound stays 0.01 below the upper limit, so with an upper limit of
    /// 20.0 in milliampere mode the allowed range is 3.5 to 19.99.
    /// </summary>
    private INumericLimiter CalcLimiterFunc(ICollection<IDeviceParameter> arg)
    {
        var upperValue = GetSourceParameter<UpperSignalRangeLimitParameter>().ScaledValue;
        var mode = GetSourceParameter<OutputSignalParameter>().Unit;
        return new NumericLimiter
        {
            Min = mode == Unit.Milliampere ? 3.5 : -0.3,
            Max = upperValue - 0.01
        };
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new CalculatedLongParameterBuilder<LowSignalRangeLimitCalculatedParameter>()
            .WithVariableId("Lower measuring range limitation")
            .WithTitle("Lower limitation")
            .WithNumberFormat(NumberFormat.DynamicDecimal)
            .WithFactor(0.001);
    }
}
