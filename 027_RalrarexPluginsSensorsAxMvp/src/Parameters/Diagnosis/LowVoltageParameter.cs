using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Plugins.Sensors.AxMvp.Parameters.Diagnosis
{
    /// <summary>
    /// A decorator type for the 'V_DisableGeneralDiagnosis.SUB_IDX_LOW_VOLTAGE' parameter.
    /// </summary>
    public class LowVoltageParameter : LongParameterDecoratorBase, ILowVoltageParameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LowVoltageParameter"/> class.
        /// </summary>
        /// <param name="parameter">An instance of <see cref="LongParameter"/>.</param>
        public LowVoltageParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Returns a <see cref="IDeviceParameterBuilder"/> with the default address settings for <see cref="ILowVoltageParameter"/>.
        /// </summary>
        /// <returns>A <see cref="IDeviceParameterBuilder"/>.</returns>
        public static IDeviceParameterBuilder GetBuilder()
        {
            // This setting lives at sub-index 2 of the shared V_DisableGeneralDiagnosis variable.
            // Sub-indices 4, 9, 12 and 16 belong to the other diagnosis settings and must not be
            // reused here. The device value 0 means Active and 1 means Disabled, because the
            // device flag disables the check rather than enabling it.
            return new LongParameterBuilder<LowVoltageParameter>()
                .WithVariableId("V_DisableGeneralDiagnosis")
                .WithSubIndex(2)
                .WithTitle("Low voltage diagnosis")
                .WithOverwritingStates(new List<DeviceState>
                    {
                        new DeviceState(0L, DiagnosisStates.States.Active),
                        new DeviceState(1L, DiagnosisStates.States.Disabled)
                    });
        }
    }
}
