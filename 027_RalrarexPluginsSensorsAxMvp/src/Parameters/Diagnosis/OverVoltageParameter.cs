/*
 * Represents the over voltage diagnosis as a thin decorator around a LongParameter, with
 * GetBuilder describing how its device value is located and shown.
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
    public class OverVoltageParameter : LongParameterDecoratorBase, IOverVoltageParameter
    {
        public OverVoltageParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Static, so the builder can be requested from the type before any instance exists.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            // Uses sub-index 3, the lowest among the diagnosis entries sharing
            // V_DisableGeneralDiagnosis; the states pair 0 with Active and 1 with Disabled.
            var builder = new LongParameterBuilder<OverVoltageParameter>()
                .WithVariableId("V_DisableGeneralDiagnosis")
                .WithSubIndex(3)
                .WithTitle("Over voltage diagnosis")
                .WithOverwritingStates(new List<DeviceState>()
                {
                    new DeviceState(0L, DiagnosisStates.States.Active),
                    new DeviceState(1L, DiagnosisStates.States.Disabled)
                });
            return builder;
        }
    }
}
