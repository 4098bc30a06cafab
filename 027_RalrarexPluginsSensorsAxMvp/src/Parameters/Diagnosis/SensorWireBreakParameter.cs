/*
 * Wraps a LongParameter as the sensor wire break diagnosis and offers a static builder for it,
 * following the same pattern as the other diagnosis parameters.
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
    public class SensorWireBreakParameter : LongParameterDecoratorBase, ISensorWireBreakParameter
    {
        public SensorWireBreakParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The builder is typed on this class and targets sub-index 14 of
            // V_DisableGeneralDiagnosis; the two device states pair 0 with Active and 1 with
            // Disabled.
            var builder = new LongParameterBuilder<SensorWireBreakParameter>()
                .WithVariableId("V_DisableGeneralDiagnosis")
                .WithSubIndex(14)
                .WithTitle("Sensor wire break")
                .WithOverwritingStates(new List<DeviceState>()
                {
                    new DeviceState(0L, DiagnosisStates.States.Active),
                    new DeviceState(1L, DiagnosisStates.States.Disabled)
                });
            // Returned as the IDeviceParameterBuilder interface, so callers see no type-specific
            // configuration.
            return builder;
        }
    }
}
