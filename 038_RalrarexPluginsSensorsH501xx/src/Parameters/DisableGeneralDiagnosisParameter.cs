/*
 * Decorates a boolean device parameter for disabling general diagnosis. It supplies the builder
 * that binds it to variable V_DisableGeneralDiagnosis at subindex 1.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters
{
    public class DisableGeneralDiagnosisParameter : BooleanParameterDecoratorBase, IDisableGeneralDiagnosisParameter
    {
        public DisableGeneralDiagnosisParameter(BooleanParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// The builder's type argument makes it produce this decorator around the resulting
        /// BooleanParameter.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new BoolParameterBuilder<DisableGeneralDiagnosisParameter>()
                .WithVariableId("V_DisableGeneralDiagnosis")
                .WithSubIndex(1)
                .WithTitle("Disable general diagnosis");
        }

    }
}
