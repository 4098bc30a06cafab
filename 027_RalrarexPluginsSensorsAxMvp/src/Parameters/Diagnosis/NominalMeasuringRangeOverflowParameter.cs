using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Plugins.Sensors.AxMvp.Parameters.Diagnosis
{
    /// <summary>
    /// A decorator type for the 'V_DisableGeneralDiagnosis.SUB_IDX_NOMINAL_MEASURING_RANGE_OVERFLOW' parameter.
    /// </summary>
    public class NominalMeasuringRangeOverflowParameter : LongParameterDecoratorBase, INominalMeasuringRangeOverflowParameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NominalMeasuringRangeOverflowParameter"/> class.
        /// </summary>
        /// <param name="parameter">An instance of <see cref="LongParameter"/>.</param>
        public NominalMeasuringRangeOverflowParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Returns a <see cref="IDeviceParameterBuilder"/> with the default address settings for <see cref="INominalMeasuringRangeOverflowParameter"/>.
        /// </summary>
        /// <returns>A <see cref="IDeviceParameterBuilder"/>.</returns>
        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 16 of the shared V_DisableGeneralDiagnosis variable addresses the
            // measuring range overflow diagnosis. The remaining diagnosis settings occupy
            // sub-indices 2, 4, 9 and 12, so changing this number could collide with one of them.
            // The states use the same inverted flag as the siblings: 0 shows as Active and 1 as
            // Disabled. Keep that pairing identical across all five settings so the display stays
            // consistent.
            return new LongParameterBuilder<NominalMeasuringRangeOverflowParameter>()
                .WithVariableId("V_DisableGeneralDiagnosis")
                .WithSubIndex(16)
                .WithTitle("Nominal measuring range overflow")
                .WithOverwritingStates(new List<DeviceState>
                    {
                        new DeviceState(0L, DiagnosisStates.States.Active),
                        new DeviceState(1L, DiagnosisStates.States.Disabled)
                    });
        }
    }
}
