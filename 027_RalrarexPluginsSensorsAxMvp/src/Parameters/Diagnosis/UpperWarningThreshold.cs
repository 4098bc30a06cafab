/*
 * Defines the upper warning threshold diagnosis parameter as a decorator over a LongParameter. Its
 * static builder places it at sub-index 13 of the same diagnosis variable used by the temperature
 * LED status parameter and maps raw values 0 and 1 to Active and Disabled.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.AxMvp.Parameters.Diagnosis;

public class UpperWarningThreshold : LongParameterDecoratorBase, IUpperWarningThreshold
{
    public UpperWarningThreshold(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Differs from the temperature LED status builder only in sub-index and title, so the two
        // parameters read separate entries of one variable. Here too, raw 0 means Active and raw 1
        // means Disabled.
        return new LongParameterBuilder<UpperWarningThreshold>()
                .WithVariableId("V_DisableGeneralDiagnosis")
                .WithSubIndex(13)
                .WithTitle("Upper warning threshold")
                .WithOverwritingStates(new List<DeviceState>()
                {
                    new DeviceState(0, DiagnosisStates.States.Active),
                    new DeviceState(1, DiagnosisStates.States.Disabled)
                });
    }
}
