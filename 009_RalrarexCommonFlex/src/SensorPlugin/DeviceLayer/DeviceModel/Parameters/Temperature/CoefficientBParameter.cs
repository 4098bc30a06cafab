/*
 * Wraps a FloatParameter as the correction polynomial coefficient b, delegating its behaviour to
 * the decorator base. The static builder sets the variable id "CorrectionPolyB", the title,
 * five-decimal formatting and a 1000 ms update interval. The constructor only hands the wrapped
 * parameter to the base, so all configuration lives in GetBuilder.
 */
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Temperature
{
    public class CoefficientBParameter : FloatParameterDecoratorBase, ICoefficientBParameter
    {
        public CoefficientBParameter(FloatParameter parameter)
            : base(parameter)
        {

        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new FloatParameterBuilder<CoefficientBParameter>()
               .WithVariableId("CorrectionPolyB")
               .WithTitle("Coefficient b")
               .WithNumberFormat(NumberFormat.FiveDecimal)
               .WithUpdateIntervalMs(1000);
        }
    }
}
