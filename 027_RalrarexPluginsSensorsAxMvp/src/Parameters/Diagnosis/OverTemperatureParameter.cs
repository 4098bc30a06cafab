/*
 * Exposes the over temperature diagnosis as a decorator over a long-valued device parameter,
 * together with a static builder that configures it. The class keeps no fields of its own, so all
 * value handling stays in LongParameterDecoratorBase.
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
    public class OverTemperatureParameter : LongParameterDecoratorBase, IOverTemperatureParameter
    {
        public OverTemperatureParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 10 of V_DisableGeneralDiagnosis is this entry's slot; a stored 0 maps to
            // Active and 1 to Disabled, so the value reads as a disable flag.
            var builder = new LongParameterBuilder<OverTemperatureParameter>()
                .WithVariableId("V_DisableGeneralDiagnosis")
                .WithSubIndex(10)
                .WithTitle("Over temperature diagnosis")
                .WithOverwritingStates(new List<DeviceState>()
                {
                    new DeviceState(0L, DiagnosisStates.States.Active),
                    new DeviceState(1L, DiagnosisStates.States.Disabled)
                });
            return builder;
        }
    }
}
