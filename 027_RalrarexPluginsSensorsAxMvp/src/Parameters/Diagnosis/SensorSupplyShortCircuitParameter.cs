/*
 * Models the sensor supply short circuit diagnosis as a decorator over a long-valued parameter and
 * supplies the builder used to describe it. Construction only forwards the wrapped LongParameter
 * to LongParameterDecoratorBase.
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
    public class SensorSupplyShortCircuitParameter : LongParameterDecoratorBase, ISensorSupplyShortCircuitParameter
    {
        public SensorSupplyShortCircuitParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 17 within V_DisableGeneralDiagnosis is unique to this entry among the
            // diagnosis parameters here; changing it would point this title at another entry's
            // value. 0 maps to Active, 1 to Disabled.
            var builder = new LongParameterBuilder<SensorSupplyShortCircuitParameter>()
                .WithVariableId("V_DisableGeneralDiagnosis")
                .WithSubIndex(17)
                .WithTitle("Sensor supply short circuit")
                .WithOverwritingStates(new List<DeviceState>()
                {
                    new DeviceState(0L, DiagnosisStates.States.Active),
                    new DeviceState(1L, DiagnosisStates.States.Disabled)
                });
            return builder;
        }
    }
}
