using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Plugins.Sensors.AxMvp.Parameters.Diagnosis
{
    /// <summary>
    /// A decorator type for the 'V_DisableGeneralDiagnosis.SUB_IDX_LOW_TEMPERATURE' parameter.
    /// </summary>
    public class LowTemperatureParameter : LongParameterDecoratorBase, ILowTemperatureParameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LowTemperatureParameter"/> class.
        /// </summary>
        /// <param name="parameter">An instance of <see cref="LongParameter"/>.</param>
        public LowTemperatureParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Returns a <see cref="IDeviceParameterBuilder"/> with the default address settings for <see cref="ILowTemperatureParameter"/>.
        /// </summary>
        /// <returns>A <see cref="IDeviceParameterBuilder"/>.</returns>
        public static IDeviceParameterBuilder GetBuilder()
        {
            // Only sub-index 9 separates this setting from its siblings, since all of them share
            // the variable V_DisableGeneralDiagnosis. The other sub-indices are 2, 4, 12 and 16.
            // The state list maps the device value 0 to Active and 1 to Disabled, matching the
            // variable's "disable" meaning. Swapping the pair would show every low temperature
            // diagnosis the opposite way.
            return new LongParameterBuilder<LowTemperatureParameter>()
                .WithVariableId("V_DisableGeneralDiagnosis")
                .WithSubIndex(9)
                .WithTitle("Low temperature diagnosis")
                .WithOverwritingStates(new List<DeviceState>
                    {
                        new DeviceState(0L, DiagnosisStates.States.Active),
                        new DeviceState(1L, DiagnosisStates.States.Disabled)
                    });
        }
    }
}
