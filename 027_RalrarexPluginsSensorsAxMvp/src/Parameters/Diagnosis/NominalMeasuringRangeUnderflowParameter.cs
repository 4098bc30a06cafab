/*
 * Wraps a long-valued device parameter as the nominal measuring range underflow diagnosis and
 * provides the static builder that describes it. The decorator adds no state; the constructor only
 * passes the wrapped LongParameter to its base.
 */
using Ralrarex.Visuals;
using System.Windows;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Plugins.Sensors.AxMvp.Parameters.Diagnosis
{
    public class NominalMeasuringRangeUnderflowParameter : LongParameterDecoratorBase, INominalMeasuringRangeUnderflowParameter
    {
        public NominalMeasuringRangeUnderflowParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Reads sub-index 15 of the shared V_DisableGeneralDiagnosis variable, a slot no other
            // diagnosis parameter here uses, and pairs the value 0 with Active and 1 with
            // Disabled.
            var builder = new LongParameterBuilder<NominalMeasuringRangeUnderflowParameter>()
                .WithVariableId("V_DisableGeneralDiagnosis")
                .WithSubIndex(15)
                .WithTitle("Nominal measuring range underflow")
                .WithOverwritingStates(new List<DeviceState>()
                {
                    new DeviceState(0L, DiagnosisStates.States.Active),
                    new DeviceState(1L, DiagnosisStates.States.Disabled)
                });
            return builder;
        }
    }
}
