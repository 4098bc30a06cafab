/*
 * Defines the Io-Link event code transmission parameter as a long value. The class wraps an
 * existing LongParameter through the decorator base. GetBuilder binds it to sub index 1 of
 * V_DisableGeneralDiagnosis and gives it a title and its own value-to-state table.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Plugins.Sensors.AxMvp.Parameters.Diagnosis;

public class IoLinkEventCodeTransmissionParameter : LongParameterDecoratorBase, IIoLinkEventCodeTransmissionParameter
{
    /// <summary>
    /// Passes the wrapped LongParameter straight to the decorator base and adds no state of its
    /// own.
    /// </summary>
    public IoLinkEventCodeTransmissionParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<IoLinkEventCodeTransmissionParameter>()
            .WithVariableId("V_DisableGeneralDiagnosis")
            .WithSubIndex(1)
            .WithTitle("Io-Link event code transmission to master")
            .WithOverwritingStates(
                new List<DeviceState>
                {
                    new(0, DiagnosisStates.States.Active),
                    new(1, DiagnosisStates.States.Disabled)
                });
    }
}
