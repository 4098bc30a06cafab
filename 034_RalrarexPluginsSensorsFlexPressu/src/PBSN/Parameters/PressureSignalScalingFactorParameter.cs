/*
 * Provides the pressure scaling factor through IFactorProvidingParameter; the constructor sets
 * only the factor callback and gives the wrapped parameter no value, unit or write callbacks of
 * its own. The factor uses the same formula, from the same two sources, as
 * CalculatedZDecaOffsetParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.Utils;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Parameters;

public class PressureSignalScalingFactorParameter : CalculatedFloatParameterDecoratorBase, IFactorProvidingParameter
{
    public PressureSignalScalingFactorParameter(CalculatedFloatParameter parameter)
        : base(parameter)
    {
        parameter.CalcFactorFunc = CalcFactorValueFunc;
    }

    /// <summary>
    /// Coefficient 2 with conversion factor 1 gives 100 * 1e-5 = 0.001; a change to either source
    /// changes the result on the next evaluation.
    /// </summary>
    public double CalcFactorValueFunc(ICollection<IDeviceParameter> arg)
    {
        PressureUnitParameter unitParameter = GetSourceParameter<PressureUnitParameter>();
        PressureCoefficientParameter pressureCoefficientParameter = GetSourceParameter<PressureCoefficientParameter>();

        return PbsnPressureParameterUtils.GetScalingFactor(unitParameter, pressureCoefficientParameter);
    }

    /// <summary>
    /// The builder registers the unit and coefficient as sources so GetSourceParameter can find
    /// them, and shows the factor with five decimals.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new CalculatedFloatParameterBuilder<PressureSignalScalingFactorParameter>()
            .WithVariableId("")
            .WithTitle("PressureSignalScalingFactorParameter")
            .WithSourceParameter<PressureUnitParameter>()
            .WithSourceParameter<PressureCoefficientParameter>()
            .WithNumberFormat(NumberFormat.FiveDecimal);
    }
}
