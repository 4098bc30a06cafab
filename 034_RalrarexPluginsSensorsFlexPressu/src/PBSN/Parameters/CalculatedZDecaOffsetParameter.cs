/*
 * Exposes the raw ZDeca offset as a scaled float: reading multiplies the stored long by Factor,
 * and writing divides by it and stores the truncated result. Factor is derived from the pressure
 * unit and the pressure coefficient, and the builder declares those sources along with the raw
 * offset so GetSourceParameter can resolve them.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Parameters;

public class CalculatedZDecaOffsetParameter : CalculatedFloatParameterDecoratorBase
{
    public CalculatedZDecaOffsetParameter(CalculatedFloatParameter parameter) : base(parameter)
    {
        parameter.CalcScaledValueFunc = CalcScaledValueFunc;
        parameter.CalcFactorFunc = CalcFactorFunc;
        parameter.WriteScaledValueAction = WriteScaledValueAction;
    }

    /// <summary>
    /// The division is NaN when scaledValue and Factor are both zero, and then nothing is written.
    /// With Factor 0.01, writing 33.339 gives 3333.9, stored as 3333.
    /// </summary>
    private void WriteScaledValueAction(ICollection<IDeviceParameter> arg1, double scaledValue)
    {
        var target = GetSourceParameter<ZDecaOffsetParameter>();
        if (!double.IsNaN(scaledValue / Factor))
        {
            target.Value = (long) (scaledValue / Factor);
        }
    }

    private double CalcScaledValueFunc(ICollection<IDeviceParameter> arg)
    {
        return GetSourceParameter<ZDecaOffsetParameter>().Value * Factor;
    }

    /// <summary>
    /// The same factor as PressureSignalScalingFactorParameter, built from the same two sources.
    /// </summary>
    private double CalcFactorFunc(ICollection<IDeviceParameter> arg)
    {
        PressureUnitParameter unitParameter = GetSourceParameter<PressureUnitParameter>();
        PressureCoefficientParameter pressureCoefficientParameter = GetSourceParameter<PressureCoefficientParameter>();
        return PbsnPressureParameterUtils.GetScalingFactor(unitParameter, pressureCoefficientParameter);
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new CalculatedFloatParameterBuilder<CalculatedZDecaOffsetParameter>()
            .WithSourceParameter<ZDecaOffsetParameter>()
            .WithSourceParameter<PressureUnitParameter>()
            .WithSourceParameter<PressureCoefficientParameter>();
    }
}
