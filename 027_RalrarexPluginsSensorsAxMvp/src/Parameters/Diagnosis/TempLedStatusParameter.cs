/*
 * Defines the temperature LED status diagnosis parameter as a decorator over a LongParameter. Its
 * static builder binds it to sub-index 11 of the shared diagnosis variable and maps raw values 0
 * and 1 to the Active and Disabled states.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.AxMvp.Parameters.Diagnosis;

public class TempLedStatusParameter : LongParameterDecoratorBase, ITempLedStatusParameter
{
    public TempLedStatusParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Sub-index 11 separates this entry from other parameters built on the same variable id,
        // such as the upper warning threshold at sub-index 13. A raw value of 0 is shown as Active
        // and 1 as Disabled.
        return new LongParameterBuilder<TempLedStatusParameter>()
                .WithVariableId("V_DisableGeneralDiagnosis")
                .WithSubIndex(11)
                .WithTitle("Temp. LED status")
                .WithOverwritingStates(new List<DeviceState>()
                {
                    new DeviceState(0, DiagnosisStates.States.Active),
                    new DeviceState(1, DiagnosisStates.States.Disabled)
                });
    }
}
