using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Plugins.Sensors.AxMvp.Parameters.Diagnosis
{
    /// <summary>
    /// A decorator type for the 'V_DisableGeneralDiagnosis.SUB_IDX_LOWER_WARNING_THRESHOLD' parameter.
    /// </summary>
    public class LowerWarningThreshold : LongParameterDecoratorBase, ILowerWarningThreshold
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LowerWarningThreshold"/> class.
        /// </summary>
        /// <param name="parameter">An instance of <see cref="LongParameter"/>.</param>
        public LowerWarningThreshold(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Returns a <see cref="IDeviceParameterBuilder"/> with the default address settings for <see cref="ILowerWarningThreshold"/>.
        /// </summary>
        /// <returns>A <see cref="IDeviceParameterBuilder"/>.</returns>
        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 12 of V_DisableGeneralDiagnosis addresses this setting. The other
            // diagnosis settings use sub-indices 2, 4, 9 and 16 of the same variable, so each
            // sub-index must stay unique. The device value 0 reads as Active and 1 reads as
            // Disabled, which inverts the usual true-means-on reading. Writing 1 turns this
            // diagnosis off.
            return new LongParameterBuilder<LowerWarningThreshold>()
                .WithVariableId("V_DisableGeneralDiagnosis")
                .WithSubIndex(12)
                .WithTitle("Lower warning threshold")
                .WithOverwritingStates(new List<DeviceState>
                    {
                        new DeviceState(0L, DiagnosisStates.States.Active),
                        new DeviceState(1L, DiagnosisStates.States.Disabled)
                    });
        }
    }
}
