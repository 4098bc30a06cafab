using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters
{
    /// <summary>
    /// Supplies the factor used to scale the raw pressure signal. The factor is worked out from two
    /// source parameters, the pressure unit and the pressure exponent, by
    /// PbmxPressureParameterUtils.GetScalingFactor. The builder gives it an empty variable id and a
    /// dynamic-decimal number format.
    /// </summary>
    public class PressureSignalScalingFactorParameter : CalculatedFloatParameterDecoratorBase, IFactorProvidingParameter
    {
        public PressureSignalScalingFactorParameter(CalculatedFloatParameter parameter) : base(parameter)
        {
            // Registers the calculation as the factor function of the wrapped parameter, not as
            // its value function.
            parameter.CalcFactorFunc = CalcFactorValueFunc;
        }

        /// <summary>
        /// Either source may be null if it is not among this parameter's sources. Both are passed
        /// to GetScalingFactor unchanged, so it must handle a null input.
        /// </summary>
        public double CalcFactorValueFunc(ICollection<IDeviceParameter> arg)
        {
            PressureUnitParameter? pressureUnit = GetSourceParameter<PressureUnitParameter>();
            PressureExponentParameter? pressureExponentParameter = GetSourceParameter<PressureExponentParameter>();

            return PbmxPressureParameterUtils.GetScalingFactor(pressureUnit, pressureExponentParameter);
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new CalculatedFloatParameterBuilder<PressureSignalScalingFactorParameter>()
                .WithVariableId("")
                .WithTitle("PressureSignalScalingFactorParameter")
                .WithNumberFormat(NumberFormat.DynamicDecimal);
        }
    }
}
