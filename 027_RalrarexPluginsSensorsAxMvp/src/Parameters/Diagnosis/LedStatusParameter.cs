using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Plugins.Sensors.AxMvp.Parameters.Diagnosis
{
    /// <summary>
    /// A decorator type for the 'V_DisableGeneralDiagnosis.SUB_IDX_LED_STATUS' parameter.
    /// </summary>
    public class LedStatusParameter : LongParameterDecoratorBase, ILedStatusParameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LedStatusParameter"/> class.
        /// </summary>
        /// <param name="parameter">An instance of <see cref="LongParameter"/>.</param>
        public LedStatusParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Returns a <see cref="IDeviceParameterBuilder"/> with the default address settings for <see cref="ILedStatusParameter"/>.
        /// </summary>
        /// <returns>A <see cref="IDeviceParameterBuilder"/>.</returns>
        public static IDeviceParameterBuilder GetBuilder()
        {
            // The device value 0 maps to Active and 1 maps to Disabled, so the stored flag means
            // "disable", not "enable". This setting shares the variable V_DisableGeneralDiagnosis
            // with the other diagnosis settings, and sub-index 4 alone tells them apart. Reusing
            // another setting's sub-index would make both decorators address the same device
            // entry. The title text is what the user sees.
            return new LongParameterBuilder<LedStatusParameter>()
                .WithVariableId("V_DisableGeneralDiagnosis")
                .WithSubIndex(4)
                .WithTitle("Us LED status")
                .WithOverwritingStates(new List<DeviceState>
                    {
                        new DeviceState(0L, DiagnosisStates.States.Active),
                        new DeviceState(1L, DiagnosisStates.States.Disabled)
                    });
        }
    }
}
